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
    }
}
