/*
 * Declares the current duty status, a notification that it changed, and an async state change
 * between two event types.
 */
using System;
using MelreNex.Core.US.Models;
using MelreNex.US.Location;
using MelreNex.US.Logbook;
using System.Threading.Tasks;

namespace MelreNex.Core.US.Managers.Interfaces
{
	public interface IDutyStatusManager
	{
		LogbookEventType CurrentDutyStatus { get; }

		void NotifyDutyStatusUpdated();

		/// <summary>
		/// The change records location, a nullable odometer value, additional details and the entry
		/// time. logbookEntryType defaults to PersonalUse when omitted.
		/// </summary>
		Task ExecuteStateChangeAsync(LogbookEventType fromEventType, LogbookEventType toEventType, ILocation currentLocation, double? odometerValue, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails, DateTime entryDateTime, bool isDepotOdometerValue, LogbookEntryType logbookEntryType = LogbookEntryType.PersonalUse);
	}
}
