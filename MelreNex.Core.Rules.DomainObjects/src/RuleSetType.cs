namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// The rule set is either a baseline, or an exemption from a baseline.
    /// </summary>
    public enum RuleSetType
    {
        /// <summary>
        /// Member names are read from JSON as strings by name, so renaming them changes what the
        /// configuration must contain.
        /// </summary>
        BASELINE,
        EXEMPTION
    }
}
