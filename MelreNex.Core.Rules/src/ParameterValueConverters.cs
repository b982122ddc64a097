/*
 * Parses a comma-separated list of LogbookEntryEventType names into an array, and returns the
 * given default for a null or empty string.
 */
using System.Linq;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules
{
    public static class ParameterValueConverters
    {
        public static LogbookEntryEventType[] ToEventTypeList(string stringVal,
            LogbookEntryEventType[] defaultValue)
        {
            if (string.IsNullOrEmpty(stringVal))
            {
                return defaultValue;
            }

            // An unknown name, or an empty part such as the one left by a trailing comma, makes
            // Enum.Parse throw.
            return stringVal.Split(',').Select(part => (LogbookEntryEventType)
                                                            System.Enum.Parse(typeof(LogbookEntryEventType), part)).ToArray();
        }
    }
}
