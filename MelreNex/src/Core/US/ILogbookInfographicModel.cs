/*
 * Holds a type, a value and a label for one logbook infographic item; all three properties are
 * private.
 */
using MelreNex.Core.US.Enums;

namespace MelreNex.Core.US
{
    public class ILogbookInfographicModel
    {
        LogbookInfographicEnum Type { get; set; }
        string Value { get; set; }
        string Label { get; set; }
    }
}
