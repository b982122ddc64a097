// Namespaces that files import but that hold nothing yet.
namespace MelreNex.Core.Rules.Strategies
{
}

namespace MelreNex.Core.Rules.Extensions
{
}

namespace MelreNex.Core.Rules.Contract.Summarisation
{
}
