/*
 * One-decimal distance display with an optional suffix from the binding parameter, plus a
 * ConvertBack that parses the text and converts it through LocalisedDistance.
 */
using System;
using System.Globalization;
using MelreNex.Core.US.Utils;

namespace MelreNex.Core.US.ViewModels.Converters
{
    using MvvmCross.Platform.Converters;

    public class OdometerViewConverter : MvxValueConverter<double, string>
    {
        protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            var addString = "";
            if (parameter != null)
            {
                // The cast requires a string parameter; any other type throws
                // InvalidCastException.
                addString = (string)parameter;
            }

            var result = LocalisedDistance.ConvertKmForDisplayToUserLocale(value, 1);

            // The format always keeps one decimal, so a result of 12 with suffix S becomes 12.0S;
            // unlike OdometerConverter, zero is shown.
            return string.Format("{0:0.0}", result) + addString;
        }

        protected override double ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            double distance;
            double.TryParse(value, out distance);
            return LocalisedDistance.ConvertToKmFromUserInput(distance);
        }
    }
}
