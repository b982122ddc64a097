/*
 * Declares how a rule-set parameter is read by key from the rule set's parameters and the user's
 * selections. It can return the raw string or a value built by a supplied converter, and falls
 * back to a default.
 */
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract.Configuration
{
    /// <summary>
    /// Also receives the caller's default, so a conversion can return it when the string cannot be
    /// used.
    /// </summary>
    public delegate TValueType ConvertFromStringToValueTypeDelegate<TValueType>(string stringVal, TValueType defaultValueType);

    public interface IRuleSetParameterReader
    {
        string GetParameterValueIfExists(
            string key, 
            RuleSetParameters ruleSetParameters, 
            LogbookRuleSetUserSelectedParameters userSelectedParameters, 
            string defaultValue = default(string));

        TValueType GetParameterValueIfExists<TValueType>(
            string key, 
            RuleSetParameters ruleSetParameters, 
            LogbookRuleSetUserSelectedParameters userSelectedParameters,
            ConvertFromStringToValueTypeDelegate<TValueType> converter,  
            TValueType defaultValue = default(TValueType));
    }
}
