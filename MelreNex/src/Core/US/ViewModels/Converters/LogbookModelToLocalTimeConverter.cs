/*
 * Binding converter that passes a list of logbook entries to the logbook entry manager's
 * LogbookModelsToLocalTime and returns the list that call produces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MelreNex.US.Logbook;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace MelreNex.Core.US.ViewModels.Converters
{
    public class LogbookModelToLocalTimeConverter : MvxValueConverter<List<LogbookEntry>, List<LogbookEntry>>
    {
        private ILogbookEntryManager _logbookEntryManager;


        /// <summary>
        /// Resolved from the MvvmCross container on first access and cached in the field, so later
        /// conversions reuse the same manager.
        /// </summary>
        public ILogbookEntryManager LogbookEntryManager
        {
            get
            {
                _logbookEntryManager = _logbookEntryManager ?? Mvx.Resolve<ILogbookEntryManager>();
                return _logbookEntryManager;
            }
        }
        protected override List<LogbookEntry> Convert(List<LogbookEntry> value, Type targetType, object parameter, CultureInfo culture)
        {
            return LogbookEntryManager.LogbookModelsToLocalTime(value);
        }
    }
}
