namespace MelreNex.US.Logbook
{
    public static class LogbookEventTypeExtensions
    {
        /// <summary>
        /// The four duty states (ON, D, SB, OFF), which last until the next one.
        /// </summary>
        public static bool IsDutyStatus(this LogbookEventType eventType)
        {
            switch (eventType)
            {
                case LogbookEventType.Work:
                case LogbookEventType.Drive:
                case LogbookEventType.Rest:
                case LogbookEventType.FinishWork:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sleeper berth rest.
        /// </summary>
        public static bool IsRest(this LogbookEventType eventType)
        {
            return eventType == LogbookEventType.Rest;
        }

        public static bool IsRestOrFinishWork(this LogbookEventType eventType)
        {
            return eventType.IsRest() || eventType == LogbookEventType.FinishWork;
        }

        /// <summary>
        /// The on-duty states: on duty, driving and yard moves.
        /// </summary>
        public static bool IsWork(this LogbookEventType eventType)
        {
            return eventType == LogbookEventType.Work || eventType == LogbookEventType.Drive || eventType == LogbookEventType.YardMove;
        }

        public static bool IsDrive(this LogbookEventType eventType)
        {
            return eventType == LogbookEventType.Drive;
        }
    }
}
