/*
 * Two-way converter between a stored distance value and the text the user sees, with both
 * directions going through LocalisedDistance.
 */
using System;
using System.Globalization;

namespace MelreNex.Core.US.ViewModels.Converters
{
    using MelreNex.Core.US.Utils;
    using MvvmCross.Platform.Converters;

    public class OdometerConverter : MvxValueConverter<double, string>
    {
        protected override  string Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            // Zero and negative readings show as an empty field instead of a number.
            if (value <= 0)
            {
                return string.Empty;
            }

            // The "0.##" format drops trailing zeros, so 12.50 shows as 12.5.
            return LocalisedDistance.ConvertKmForDisplayToUserLocale(value, 2).ToString("0.##");
        }

        protected override double ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            double distance;
            // A failed parse leaves distance at 0, which is still passed to the conversion.
            double.TryParse(value, out distance);
            return LocalisedDistance.ConvertToKmFromUserInput(distance);
        }
    }
}
