/*
 * Formats a DateTime as-is, with no time-zone shift, using a month/day/year 12-hour pattern that a
 * string binding parameter replaces.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform;
using MelreNex.US.Time;

namespace MelreNex.Core.US.ViewModels.Converters
{
    public class DateLocalConverter : MvxValueConverter<DateTime, string>
    {
        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
        {
            var format = "MM/dd/yyyy h:mm tt";

            if (parameter != null)
            {
                format = (parameter as string);
            }

            return value.ToString(format);
        }

    }
}
