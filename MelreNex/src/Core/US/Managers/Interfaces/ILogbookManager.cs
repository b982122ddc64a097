/*
 * Declares broader logbook operations. These include duration and hour totals over entries and
 * segments, certification lookups, vehicle rego and odometer validation with vehicle changes, and
 * edit time limits for an entry relative to its neighbours. It also covers setup after login.
 */
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Utils;
using MelreNex.US.Location;
using MelreNex.US.Logbook;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.US.Vehicle;

namespace MelreNex.Core.US.Managers.Interfaces
{
    public interface ILogbookManager
    {
		/// <summary>
		/// entries is optional and defaults to null. The method also takes an explicit duration and
		/// a nullable start time.
		/// </summary>
		double GetDuration(DateTime? startDateTime, bool work, LogbookEntry entry, double duration, IList<LogbookEntry> entries = null);

		DateTime? GetMostRecentDayCertified(List<LogbookEntry> entries);

        AddDriverActionsMessage CreateAddDriverActionMessageCertify(IList<DateTime> uncertifiedDays);

		/// <summary>
		/// proceed is passed by ref, so the validation can change the caller's flag along with
		/// returning a ValidationResult.
		/// </summary>
		ValidationResult ValidateVehicleRego(string regoText, ref bool proceed);

		/// <summary>
		/// Both proceed and distanceConfirmed are ref, so the caller's flags can be changed here
		/// between repeated validation calls.
		/// </summary>
		ValidationResult ValidateVehicleOdo(double currentOdo, string odoText, string regoText, LogbookEventType toEventType, ref bool proceed, ref bool distanceConfirmed);

		Task ChangeVehicleIfRequiredAsync(ILocation currentLocation, string odoText, string regoText);

		Task ChangeVehicleAsync(VehicleModel oldVehicle, VehicleModel newVehicle, ILocation location);

		List<LogbookEntry> GetAllRemovedLogbookEntries(long? driverId, bool ascending);

		/// <summary>
		/// The predicate selects which segments count toward the total.
		/// </summary>
		double CalculateHoursWithPredicate(IList<LogbookSegment> entries, Func<LogbookSegment, bool> p);

		double CalculatedTotalDistanceTravelled(IList<LogbookEntry> entries);

        /// <summary>
        /// The upper limit uses the next entry and the local summary time. The lower limit below
        /// uses only the previous entry.
        /// </summary>
        TimeSpan CalculateEntryUpperLimit(LogbookEntry entry, LogbookEntry nextEntry, DateTime summaryTimeLocal);

        TimeSpan CalculateEntryLowerLimit(LogbookEntry entry, LogbookEntry previousEntry);

        List<LogbookSegment> GetFilteredDayEntriesForSnapShot(DateTime endDateTime);

        Task PostLoginSetup();
    }
}
