/*
 * Looks up a named rule set parameter, first in the user's selections and then in the rule set's
 * own parameters, and falls back to a default when neither holds it. The string overload returns
 * the raw value and, on a miss, reports a warning through the insights service resolved from the
 * MvvmCross container. The generic overload passes the found string through a caller-supplied
 * converter and returns its default without reporting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.US.Insights;
using MvvmCross.Platform;

namespace MelreNex.Core.Rules.Contract.Configuration
{
    #region Parameter Reader

     

         public class RuleSetParameterReader : IRuleSetParameterReader
            {
                public string GetParameterValueIfExists(string key, RuleSetParameters ruleSetParameters, LogbookRuleSetUserSelectedParameters userSelectedParameters, string defaultValue = null)
                {
                    // User-selected values win over rule set values, and when a name appears more
                    // than once the first match is taken; a null selection list is simply skipped.
                    if (userSelectedParameters != null && userSelectedParameters.Any(p => p.ParameterName == key))
                        return userSelectedParameters.First(p => p.ParameterName == key).Value;

                    // ruleSetParameters is dereferenced without a null check, so callers must pass
                    // a collection, even an empty one.
                    if (ruleSetParameters.Contains(key))
                        return ruleSetParameters.First(p => p.Name == key).Value;

                    Mvx.Resolve<IInsightsUtils>().Report<KeyNotFoundException>("Failed to read ruleset json parameter", new Dictionary<string, string>
                    {
                        {"Parameter", key},
                        {"Default Value", defaultValue }
                    }, ReportSeverity.Warning);

                    return defaultValue;
                }

                public TValueType GetParameterValueIfExists<TValueType>(string key, RuleSetParameters ruleSetParameters, LogbookRuleSetUserSelectedParameters userSelectedParameters, ConvertFromStringToValueTypeDelegate<TValueType> converter, TValueType defaultValue = default(TValueType))
                {
                    if (userSelectedParameters != null && userSelectedParameters.Any(p => p.ParameterName == key))
                        return converter(userSelectedParameters.First(p => p.ParameterName == key).Value,defaultValue);

                    if (ruleSetParameters.Contains(key))
                        return converter(ruleSetParameters.First(p => p.Name == key).Value, defaultValue);

                    // Unlike the string overload, a miss here is not reported.
                    return defaultValue;
                }
            }
    #endregion
}
