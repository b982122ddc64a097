/*
 * Turns a violation type into its display text. Both managers are resolved from the MvvmCross
 * container on every conversion, so the text follows whichever rule is current when the binding
 * updates.
 */
using System;
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace MelreNex.Core.US.ViewModels.Converters
{
    using MelreNex.Core.US.Managers;
    using MelreNex.Core.US.Managers.Interfaces;
    using MelreNex.US.Logbook;

    public class LogbookViolationTypeTextConverter : MvxValueConverter<LogbookViolationType, string>
    {
        /// <summary>
        /// The violation's text under the rule in force.
        /// </summary>
        protected override string Convert(LogbookViolationType value, Type targetType, object parameter, CultureInfo culture)
        {
            return Mvx.Resolve<ILogbookViolationManager>().GetViolationTypeText(Mvx.Resolve<ILogbookRuleManager>().CurrentRule, value);
        }
    }
}
