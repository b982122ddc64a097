/*
 * Renders a counter's remaining time as hours:minutes; hours use the floored total, so 25 h 30 min
 * shows as 25:30.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace MelreNex.Core.US.ViewModels.Converters
{
    public class MainDurationConverter : MvxValueConverter<LogbookCounter, string>
    {
        protected override string Convert(LogbookCounter t, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format("{0:00}:{1:00}", Math.Floor(t.TimeRemaining.TotalHours), t.TimeRemaining.Minutes);
        }
    }
}
