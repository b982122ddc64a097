using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Converters;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.US.Driver;
using MelreNex.US.Insights;
using MelreNex.US.Location;
using MelreNex.US.Logbook;
using MelreNex.US.Segment;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// Logbook work around the entries: the time range an edited entry may move in, durations and
    /// distances, vehicle changes and their checks, and the setup after a driver logs in.
    /// </summary>
    public class LogbookManager : ILogbookManager
    {
        private readonly IDatabaseManager _databaseManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly IVehicleManager _vehicleManager;
        private readonly ITimeManager _timeManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ILogbookExecutorTimer _logbookExecutorTimer;

        public LogbookManager(IDatabaseManager databaseManager, ILogbookEntryManager logbookEntryManager, IVehicleManager vehicleManager,
            ITimeManager timeManager, ICommonFunctions commonFunctions, ILogbookExecutorTimer logbookExecutorTimer)
        {
            _databaseManager = databaseManager;
            _logbookEntryManager = logbookEntryManager;
            _vehicleManager = vehicleManager;
            _timeManager = timeManager;
            _commonFunctions = commonFunctions;
            _logbookExecutorTimer = logbookExecutorTimer;
        }

        #region Entry edits

        /// <summary>
        /// A minute before the next entry, or now for the last entry, and at most the end of the
        /// entry's day; a time of day in local time.
        /// </summary>
        public TimeSpan CalculateEntryUpperLimit(LogbookEntry entry, LogbookEntry nextEntry, DateTime summaryTimeLocal)
        {
            var endOfDay = summaryTimeLocal.Date.AddDays(1).AddSeconds(-1);
            var limit = nextEntry != null ? _timeManager.ToLocalDateTime(nextEntry.EntryTimeStamp).AddMinutes(-1) : _timeManager.CurrentDateTimeLocal;
            return (limit > endOfDay ? endOfDay : limit).TimeOfDay;
        }

        /// <summary>
        /// A minute after the previous entry, and at least the start of the entry's day; a time of
        /// day in local time.
        /// </summary>
        public TimeSpan CalculateEntryLowerLimit(LogbookEntry entry, LogbookEntry previousEntry)
        {
            var startOfDay = _timeManager.ToLocalDateTime(entry.EntryTimeStamp).Date;
            var limit = previousEntry != null ? _timeManager.ToLocalDateTime(previousEntry.EntryTimeStamp).AddMinutes(1) : startOfDay;
            return (limit < startOfDay ? startOfDay : limit).TimeOfDay;
        }

        public List<LogbookEntry> GetAllRemovedLogbookEntries(long? driverId, bool ascending)
        {
            return _databaseManager.GetAllRemovedLogbookEntries(driverId, ascending).ToList();
        }

        public List<LogbookSegment> GetFilteredDayEntriesForSnapShot(DateTime endDateTime)
        {
            return _logbookEntryManager.GetEntriesForDayAsSegments(_timeManager.ToLocalDateTime(endDateTime)).Where(s => s.AssociatedEntry.EntryTimeStamp <= endDateTime).ToList();
        }

        /// <summary>
        /// The terminal day of the latest certified entry, or null.
        /// </summary>
        public DateTime? GetMostRecentDayCertified(List<LogbookEntry> entries)
        {
            var certified = entries.Where(e => e.EventType == LogbookEventType.Certified && e.RevisionType != RevisionType.Remove).ToList();
            return certified.Any() ? _timeManager.GetStartOfTerminalDayInUtc(certified.Max(e => e.EntryTimeStamp)) : (DateTime?)null;
        }

        /// <summary>
        /// The message carries no days; driver actions come with the driver action centre.
        /// </summary>
        public AddDriverActionsMessage CreateAddDriverActionMessageCertify(IList<DateTime> uncertifiedDays)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Durations and distances

        /// <summary>
        /// Adds the seconds of the entry, from startDateTime (else its start) to its end, to
        /// duration when the entry is work (work true) or not work (work false).
        /// </summary>
        public double GetDuration(DateTime? startDateTime, bool work, LogbookEntry entry, double duration, IList<LogbookEntry> entries = null)
        {
            if (entry.EventType.IsWork() != work)
            {
                return duration;
            }

            var end = entries == null ? _logbookEntryManager.GetEntryEndTime(entry) : _logbookEntryManager.GetEntryEndTime(entries, entry);
            return duration + _commonFunctions.GetDurationInSeconds(startDateTime ?? entry.EntryTimeStamp, end);
        }

        public double CalculateHoursWithPredicate(IList<LogbookSegment> entries, Func<LogbookSegment, bool> p)
        {
            return entries.Where(p).Sum(s => s.Duration.TotalHours);
        }

        public double CalculatedTotalDistanceTravelled(IList<LogbookEntry> entries)
        {
            return LogbookEntryConverter.Convert(entries, true, _commonFunctions, _timeManager).Where(s => s.EventType.IsDrive()).Sum(s => s.TotalOdo);
        }

        #endregion

        #region Vehicles

        public ValidationResult ValidateVehicleRego(string regoText, ref bool proceed)
        {
            proceed = !string.IsNullOrWhiteSpace(regoText);
            return new ValidationResult { Success = proceed, Message = proceed ? null : "Please enter a vehicle registration" };
        }

        /// <summary>
        /// A reading below the current vehicle's last one is reported once; after that
        /// distanceConfirmed lets it through.
        /// </summary>
        public ValidationResult ValidateVehicleOdo(double currentOdo, string odoText, string regoText, LogbookEventType toEventType, ref bool proceed, ref bool distanceConfirmed)
        {
            var odo = _commonFunctions.ParseOdometerReading(odoText);
            var message = ValidationUtil.ValidateOdometerValue(odo);
            if (message == null && !distanceConfirmed && odo < currentOdo && regoText == _vehicleManager.CurrentVehicle?.Registration)
            {
                message = "The odometer reading is lower than the last reading";
                distanceConfirmed = true;
            }

            proceed = message == null;
            return new ValidationResult { Success = proceed, Message = message };
        }

        public async Task ChangeVehicleIfRequiredAsync(ILocation currentLocation, string odoText, string regoText)
        {
            var current = _vehicleManager.CurrentVehicle;
            var odo = _commonFunctions.ParseOdometerReading(odoText) ?? 0;
            if (current != null && current.Registration == regoText && current.LastOdoReading == odo)
            {
                return;
            }

            var vehicle = _vehicleManager.GetVehicleByRegistration(regoText) as VehicleModel ?? new VehicleModel(regoText, null);
            vehicle.LastOdoReading = odo;
            await ChangeVehicleAsync(current, vehicle, currentLocation);
        }

        /// <summary>
        /// Logs the change at the new vehicle's odometer and makes it the current vehicle.
        /// </summary>
        public async Task ChangeVehicleAsync(VehicleModel oldVehicle, VehicleModel newVehicle, ILocation location)
        {
            _logbookEntryManager.SaveLogbookEntry(_logbookEntryManager.CreateChangeVehicleEntry(newVehicle.Registration, newVehicle.LastOdoReading, location));
            await _vehicleManager.SetCurrentVehicle(newVehicle);
        }

        #endregion

        /// <summary>
        /// Loads the driver's entries and vehicle, starts the rules heartbeat, then tells
        /// analytics who the logged-in driver is.
        /// </summary>
        public async Task PostLoginSetup()
        {
            await _logbookEntryManager.UpdateAsync();
            _vehicleManager.LoadVehicleFromDb();
            _logbookExecutorTimer.StartExecutorTimerAndTickImmediately();

            var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
            Mvx.Resolve<IInsightsUtils>().IdentifyDriver(driver);
            Mvx.Resolve<IMvxMessenger>().Publish(new SegmentIdentifyMessage(this) { Driver = driver });
        }
    }
}
