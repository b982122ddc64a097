/*
 * Binding converter that shifts a DateTime through the time manager's ToLocalDateTime, then
 * formats it with a month/day/year 12-hour pattern unless the binding supplies its own.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform;
using MelreNex.US.Time;

namespace MelreNex.Core.US.ViewModels.Converters
{
    public class DateConverter : MvxValueConverter<DateTime, string>
    {
        private ITimeManager _timeManager;

        /// <summary>
        /// Resolved from the MvvmCross container on first read and cached in the field.
        /// </summary>
        public ITimeManager TimeManager
        {
            get
            {
                _timeManager = _timeManager ?? Mvx.Resolve<ITimeManager>();
                return _timeManager;
            }
        }

        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
        {
            var returnDate = TimeManager.ToLocalDateTime(value);
            var format = "MM/dd/yyyy h:mm tt";


            if(parameter != null)
            {
                // A non-string parameter becomes null here, and DateTime.ToString(null) falls back
                // to the general format.
                format = (parameter as string);
            }

            return returnDate.ToString(format);
        }
    }
}
