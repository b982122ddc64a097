/*
 * Reads typed values from a rule set configuration by finding the rule by canonical name through
 * GetRule, then the parameter by name in that rule's own Parameters list. The single-value getter
 * throws when the parameter is missing and parses "h:m:s". The paired getter returns null when it
 * is missing and splits the value on '|', parsing each side with AsCustomTimeSpan, so an optional
 * "d." day prefix is accepted there.
 */
using System;
using MelreNex.Core.Rules.DomainObjects.Extensions;


namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// A configuration is a lot of values nested within lists. It can be useful to encapsulate the lookup and parsing logic into this.
    /// 
    /// </summary>
    public class RuleSetConfigurationReader
    {
        private RuleSetConfiguration _rs;

        /// <summary>
        /// Instances come from the configuration's Reader property, which builds a new reader
        /// around the same configuration on each access.
        /// </summary>
        internal RuleSetConfigurationReader(RuleSetConfiguration ruleSet)
        {
            _rs = ruleSet;
        }

        public TimeSpan GetTimeSpanParameter(RuleCanonicalName ruleCanonicalName, string parameterName)
        {
            var param = GetParam(ruleCanonicalName, parameterName);
            if (param == null)
            {
                //Minimal friendly message more useful to developer than configuration manager.
                throw new InvalidOperationException(string.Format("Missing parameter {0}.{1}.{2}", _rs.RuleSetCanonicalName, ruleCanonicalName, parameterName));
            }
            return ToTimeSpan(param.Value);
        }

        public Tuple<TimeSpan, TimeSpan> GetDoubleTimeSpanParameter(RuleCanonicalName ruleCanonicalName, string parameterName)
        {
            var param = GetParam(ruleCanonicalName, parameterName);
            if (param == null)
            {
                return null;
            }
            try
            {
                return RuleSetConfigurationUtil.ParseDoubleTimeSpanParamValue(param.Value);
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException(String.Format("Invalid parameter value, too short after parse: param={0}.{1}.{2}, value={3}",
                        _rs.RuleSetCanonicalName, ruleCanonicalName, parameterName, param.Value), e);
            }
        }

        private RuleSetParameter GetParam(RuleCanonicalName ruleCanonicalName, string parameterName)
        {
            var rule = _rs.GetRule(ruleCanonicalName);
            if (rule == null)
            {
                return null;
            }
            return rule.Parameters.Get(parameterName);
        }

        private TimeSpan ToTimeSpan(string time)
        {
            // "10:30:00" gives 10 hours 30 minutes. Fewer than three colon parts throws
            // IndexOutOfRangeException, non-numeric parts throw FormatException, and no day prefix
            // is understood.
            return new TimeSpan(Int32.Parse(time.Split(':')[0]), Int32.Parse(time.Split(':')[1]), Int32.Parse(time.Split(':')[2]));
        }
    }

    public sealed class RuleSetConfigurationUtil
    {
        public static Tuple<TimeSpan, TimeSpan> ParseDoubleTimeSpanParamValue(string theStringValue)
        {
            if (String.IsNullOrWhiteSpace(theStringValue))
            {
                return null;
            }
            // Empty pieces are dropped. "1.02:00:00|10:00:00" yields 1 day 2 hours and 10 hours,
            // while "10:00:00|" yields one piece and throws. Pieces past the second are ignored,
            // and an unparseable piece becomes TimeSpan.Zero.
            var timespanArray = theStringValue.Split(new []{'|'},StringSplitOptions.RemoveEmptyEntries);

            if (timespanArray.Length < 2)
            {
                throw new ArgumentException($"'{nameof(theStringValue)}' must have >2 elements after split by |: {theStringValue}");
            }

            return new Tuple<TimeSpan, TimeSpan>(
                timespanArray[0].AsCustomTimeSpan(), 
                timespanArray[1].AsCustomTimeSpan()
            );
        }
    }
}
