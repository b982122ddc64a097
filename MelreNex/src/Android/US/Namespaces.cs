// Namespaces that files import but that hold nothing yet.
namespace MelreNex.Android.US.DriversAssistant
{
}

namespace MelreNex.Android.US.Logbook
{
}

namespace MelreNex.Android.US.DependencyInjection
{
}

namespace MelreNex.Android.US.Messages
{
}

namespace MelreNex.Android.US.Fragments.Dialogs
{
}

namespace MelreNex.Android.Utils.Binders
{
}

namespace MelreNex.US.DisplaySettings
{
}

namespace MelreNex.US.DriversAssistant
{
}

namespace MelreNex.US.FeatureToggles.GroupToggles
{
}

namespace MelreNex.US.Persistance.Managers.Interfaces
{
}

namespace MelreNex.US.Plugins.Messenger.Messages
{
}

namespace MelreNex.Core.US.Rules
{
}

namespace MelreNex.Core.US.Models.Constants
{
}

namespace MelreNex.Core.US.Utils.Controls.TermsAndConditions
{
}
