using MelreNex.US.BaseModels;

namespace MelreNex.US.Rulesets
{
    /// <summary>
    /// A stored rule set as downloaded from the server.
    /// </summary>
    public class Ruleset : BaseUuidModel
    {
    }
}
