/*
 * Maps each logbook event type to the logbook state used for display, grouping several event types
 * onto one state.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace MelreNex.Core.US.ViewModels.Converters
{
    using MelreNex.Core.US.Enums;
    using MelreNex.US.Logbook;

    public class LogbookEventTypeToLogbookStateConverter : MvxValueConverter<LogbookEventType, LogbookState>
    {
        protected override LogbookState Convert(LogbookEventType value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case LogbookEventType.Adverse:
                case LogbookEventType.Adjust:
                    return LogbookState.On;

                case LogbookEventType.OffDuty:
                case LogbookEventType.SleeperBed:
                    return LogbookState.Rest;

                // Status maps to Off, not Rest, so it stays separate from OffDuty and SleeperBed.
                case LogbookEventType.Status:
                    return LogbookState.Off;

                case LogbookEventType.Drive:
                    return LogbookState.Drive;

                // Any other value, including one added to the enum later, yields None rather than
                // throwing.
                default:
                    return LogbookState.None;
            }
        }
    }
}
