/*
 * Binding converter that hands a double to the shared ICommonFunctions helper's
 * FormatDurationToHoursMinutesFromSeconds and returns its string; it defines no ConvertBack.
 */
using System;
using System.Globalization;

namespace MelreNex.Core.US.ViewModels.Converters
{
    using MvvmCross.Platform;
    using System.Globalization;

    using MvvmCross.Platform.Converters;

    using MelreNex.Core.US.Utils.Interfaces;

    public class DurationAsHoursMinutesConverter : MvxValueConverter<double, string>
    {
        private ICommonFunctions _cf;

        public ICommonFunctions Cf
        {
            // The assignment caches the container lookup, so resolution happens once per converter
            // instance.
            get { return _cf = _cf ?? Mvx.Resolve<ICommonFunctions>(); }
        }

        protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            return Cf.FormatDurationToHoursMinutesFromSeconds(value);
        }
    }
}
