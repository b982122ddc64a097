// Namespaces that files import but that hold nothing yet.
namespace MelreNex.Core.US.Presenters
{
}

namespace MelreNex.Core.US.Profile
{
}

namespace MelreNex.Core.US.ViewModels.HOS
{
}

namespace MelreNex.Core.ViewModels.Model
{
}

namespace MelreNex.Core.Api.Models.EventData
{
}

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindow
{
}
