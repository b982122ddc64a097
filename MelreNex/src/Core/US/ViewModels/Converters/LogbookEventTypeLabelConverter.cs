using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace MelreNex.Core.US.ViewModels.Converters
{
    using MelreNex.Core.US.Utils;
    using MelreNex.US.Logbook;

    public class LogbookEventTypeLabelConverter : MvxValueConverter<IConvertible, string>
    {
        /// <summary>
        /// The type's label, for example "Off Duty"; the value is the type, or its name as a
        /// snapshot activity keeps it.
        /// </summary>
        protected override string Convert(IConvertible value, Type targetType, object parameter, CultureInfo culture)
        {
            return LabelUtil.GetEventTypeLabel((LogbookEventType)Enum.Parse(typeof(LogbookEventType), value.ToString()));
        }
    }
}
