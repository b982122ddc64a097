using MelreNex.US.Base;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Utils
{
    /// <summary>
    /// Texts shown for entries.
    /// </summary>
    public static class LabelUtil
    {
        /// <summary>
        /// Starts a location that the driver typed rather than one found from the position.
        /// </summary>
        public const string ManualLocationTextPrefix = "(M) ";

        /// <summary>
        /// The duty states by name; any other type by its description.
        /// </summary>
        public static string GetEventTypeLabel(LogbookEventType eventType)
        {
            switch (eventType)
            {
                case LogbookEventType.OffDuty:
                    return "Off Duty";
                case LogbookEventType.SleeperBed:
                    return "Sleeper Berth";
                case LogbookEventType.Driving:
                    return "Driving";
                case LogbookEventType.OnDuty:
                    return "On Duty";
                case LogbookEventType.YardMove:
                    return "Yard Move";
                case LogbookEventType.Personal:
                    return "Personal Conveyance";
                default:
                    return eventType.GetDescription() ?? eventType.ToString();
            }
        }
    }
}
