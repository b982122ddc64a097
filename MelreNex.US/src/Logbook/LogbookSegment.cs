/*
 * Turns a logbook entry or violation into a display segment with local start and end times, a
 * duration, odometer readings and revision data. For duty-status events, the entry constructor
 * takes the end and duration from the next entry, or from the current time when there is no next
 * entry. Other events, and all violations, are instants with zero duration. A copy constructor
 * duplicates a subset of fields. Extension methods sort segments, filter them to a day and find a
 * segment carried over into a given date.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace MelreNex.US.Logbook
{
	[DebuggerDisplay("Id = {ID}, EventType = {EventType}, StartTime = {StartTimeString}, EndTime = {EndTimeString}")]
	public class LogbookSegment
	{
		public bool IsPendingEntry { get; set; }
		public LogbookEntry AssociatedEntry { get; set; }
		public DateTime? RevisionSupersededTimeStamp { get; set; }
		public RevisionType RevisionType { get; set; }
		public string RevisionEditor { get; set; }
		public string OriginalEntry { get; set; }
		public Vehicle.OdometerReadingSourceEnum OdometerReadingSourceStart { get; set; }
		public Vehicle.OdometerReadingSourceEnum OdometerReadingSourceEnd { get; set; }
		public long Sequence { get; set; }
		public List<LogbookNote> AssociatedNotes { get; set; }
		/// <summary>
		/// Only the constructors set this value. It is computed from the raw entry timestamps, not
		/// from StartTime and EndTime.
		/// </summary>
		public TimeSpan Duration { get; private set; }
		public string StartTimeString
		{
			get
			{
				return StartTime.ToString(CultureInfo.InvariantCulture);
			}
		}

		public string EndTimeString
		{
			get
			{
				return EndTime.HasValue ? EndTime.Value.ToString(CultureInfo.InvariantCulture) : "NULL";
			}
		}

		/// <summary>
		/// Copies only the fields listed here. Driver, Version, DepotStatus, TimeStamp, Status,
		/// DeviceId, Sequence, the signature, LogbookViolationType, AssociatedNotes and all three
		/// odometer values keep their defaults, so TotalOdo is 0 on a copy. AssociatedEntry and
		/// Attributes refer to the same objects as the source.
		/// </summary>
		public LogbookSegment(LogbookSegment toCopy)
		{
			AssociatedEntry = toCopy.AssociatedEntry;
			ID = toCopy.ID;
			EventType = toCopy.EventType;
			PeriodId = toCopy.PeriodId;
			StartTime = toCopy.StartTime;
			EndTime = toCopy.EndTime;
			StartLatitude = toCopy.StartLatitude;
			StartLongitude = toCopy.StartLongitude;
			EndLatitude = toCopy.EndLatitude;
			EndLongitude = toCopy.EndLongitude;
			VehicleRego = toCopy.VehicleRego;
			EntryType = toCopy.EntryType;
			LocationText = toCopy.LocationText;
			ManualLocationText = toCopy.ManualLocationText;
			ManualLocationEndText = toCopy.ManualLocationEndText;
			Attributes = toCopy.Attributes;
			OrderHint = toCopy.OrderHint;
			RevisionEditor = toCopy.RevisionEditor;
			OriginalEntry = toCopy.OriginalEntry;
			IsPendingEntry = toCopy.IsPendingEntry;
			RevisionType = toCopy.RevisionType;
			RevisionSupersededTimeStamp = toCopy.RevisionSupersededTimeStamp;
			OdometerReadingSourceEnd = toCopy.OdometerReadingSourceEnd;
			OdometerReadingSourceStart = toCopy.OdometerReadingSourceStart;
			Duration = toCopy.Duration;
		}

		/// <summary>
		/// A violation becomes an instant segment: EndTime stays null, so EndTimeString prints
		/// "NULL", and Duration is zero. Odometer, location, notes and AssociatedEntry are left
		/// unset.
		/// </summary>
		public LogbookSegment (ILogbookViolation violation, Time.ITimeManager timeManager)
		{
			ID = violation.Id;
			PeriodId = violation.Period;
			EventType = LogbookEventType.Violation;
			DepotStatus = ConvertDepotStatus(violation.DepotStatus);
			StartTime = timeManager.ToLocalDateTime(violation.EntryTimeStamp);
			TimeStamp = violation.TimeStamp;
			Status = violation.SyncStatus;
			DeviceId = violation.Device;
			RevisionSupersededTimeStamp = violation.RevisionSupersededTimeStamp;
			OrderHint = violation.Order;
			RevisionEditor = violation.RevisionEditor;
			RevisionType = violation.RevisionType;
			OriginalEntry = violation.OriginalEntry;
			IsPendingEntry = violation.IsPendingEntry;
			Sequence = violation.Sequence;
			LogbookViolationType = violation.LogbookViolationType;
			Duration = TimeSpan.Zero;
		}

		/// <summary>
		/// Every status other than Invalid, including unlisted values, maps to Valid.
		/// </summary>
		static LogbookEntryDepotStatus ConvertDepotStatus(LogbookViolationDepotStatus violationStatus)
		{
			switch (violationStatus)
			{
				case LogbookViolationDepotStatus.Valid:
					return LogbookEntryDepotStatus.Valid;
				case LogbookViolationDepotStatus.Invalid:
					return LogbookEntryDepotStatus.Invalid;
				default:
					return LogbookEntryDepotStatus.Valid;
			}
		}

		/// <summary>
		/// The timeManager argument is optional. When it is null, it is resolved from the Mvx
		/// container, so the container must be set up before calling without one.
		/// </summary>
		public LogbookSegment(LogbookEntry dbModelCurrent, LogbookEntry next, Time.ITimeManager timeManager = null)
		{
			if (timeManager == null) {
				timeManager = MvvmCross.Platform.Mvx.Resolve<Time.ITimeManager> ();
			}

			ID = dbModelCurrent.Id;
			Driver = dbModelCurrent.Driver;
			PeriodId = dbModelCurrent.Period;
			EventType = dbModelCurrent.EventType;
			EntryType = dbModelCurrent.EntryType;
			DepotStatus = dbModelCurrent.DepotStatus;
			StartTime = timeManager.ToLocalDateTime(dbModelCurrent.EntryTimeStamp);
			OdoReading = dbModelCurrent.Odo;
			LocationText = dbModelCurrent.Address;
			Attributes = dbModelCurrent.Attributes;

			TimeStamp = dbModelCurrent.TimeStamp;
			StartLatitude = dbModelCurrent.Latitude;
			StartLongitude = dbModelCurrent.Longitude;
			ManualLocationText = dbModelCurrent.ManualAddress;
			DriverSignatureContent = dbModelCurrent.DriverSignature;
			Status = dbModelCurrent.SyncStatus;
			DeviceId = dbModelCurrent.Device;
			RevisionSupersededTimeStamp = dbModelCurrent.RevisionSupersededTimeStamp;
			VehicleRego = dbModelCurrent.VehicleRego;
			OrderHint = dbModelCurrent.Order;
			RevisionEditor = dbModelCurrent.RevisionEditor;
			RevisionType = dbModelCurrent.RevisionType;
			OriginalEntry = dbModelCurrent.OriginalEntry;
			IsPendingEntry = dbModelCurrent.IsPendingEntry;
			Sequence = dbModelCurrent.Sequence;
			OdometerReadingSourceStart = dbModelCurrent.OdometerReadingSource;

			// Only duty-status events span time; all other events end at the moment they start.
			if (dbModelCurrent.EventType.IsDutyStatus())
			{
				if (next != null)
				{
				    EndTime = timeManager.ToLocalDateTime(next.EntryTimeStamp);
					OdoReadingEnd = next.Odo;
					ManualLocationEndText = next.ManualAddress;
					OdometerReadingSourceEnd = next.OdometerReadingSource;
					// EndTime is the next entry's converted local time. Duration, by contrast,
					// subtracts the two raw entry timestamps after passing each through
					// ClearSeconds.
					Duration = Time.DateUtil.ClearSeconds(next.EntryTimeStamp).Subtract(Time.DateUtil.ClearSeconds(dbModelCurrent.EntryTimeStamp));
				}
				else
				{
				    // With no next entry the segment is still open. It ends at the current local
				    // time, its duration runs from the entry to the current UTC time, and an
				    // OdoReadingEnd of 0 makes TotalOdo return 0.
				    EndTime = timeManager.CurrentDateTimeLocal;
					Duration = Time.DateUtil.ClearSeconds(timeManager.CurrentDateTimeUtc).Subtract(Time.DateUtil.ClearSeconds(dbModelCurrent.EntryTimeStamp));
					OdoReadingEnd = 0;
				}
			}
			else
			{
				EndTime = StartTime;
				Duration = TimeSpan.Zero;
			}

			OdoReadingStart = dbModelCurrent.Odo;
			AssociatedEntry = dbModelCurrent;
			// Notes fall back to an empty list, so segments built here can be enumerated without a
			// null check.
			AssociatedNotes = dbModelCurrent.Notes ?? new List<LogbookNote>();
		}


		public string ID { get; set; }

		public long? Driver { get; set; }

		public int? Version { get; set; }

		public string PeriodId { get; set; }

		public byte[] DriverSignatureContent { get; set; }

		public int OrderHint { get; set; }

		public LogbookEventType EventType { get; set; }

		public string DeviceId { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime? EndTime { get; set; }

		public double? OdoReading { get; set; }

		public string VehicleRego { get; set; }

		public string LocationText { get; set; }

		public string ManualLocationText { get; set; }

		public string ManualLocationEndText { get; set; }

		public double? StartLongitude { get; set; }

		public double? StartLatitude { get; set; }

		public double? EndLongitude { get; set; }

		public double? EndLatitude { get; set; }

		public string Attributes { get; set; }

		public SyncStatus Status { get; set; }

		public DateTime? TimeStamp { get; set; }

		public LogbookEntryType EntryType { get; set; }

		public LogbookEntryDepotStatus DepotStatus { get; set; }

		public LogbookViolationType LogbookViolationType { get; set; }

		public double? OdoReadingStart { get; set; }

		public double? OdoReadingEnd { get; set; }

		/// <summary>
		/// Distance is the end reading minus the start reading, with a null start treated as 0, and
		/// the result is floored at 0. It is 0 whenever the end reading is missing or not positive.
		/// For example, 1000 to 1250 gives 250, and 1250 to 1000 gives 0.
		/// </summary>
		public double TotalOdo { get { return OdoReadingEnd.HasValue && OdoReadingEnd.Value > 0 ? Math.Max(0, OdoReadingEnd.Value - OdoReadingStart.GetValueOrDefault()) : 0; } }
	}

	public static class LogbookSegmentExtension
	{
		/// <summary>
		/// Returns the first duty-status segment that started on an earlier date and ends on or
		/// after the given date. A null EndTime becomes DateTime.MinValue and never matches. When
		/// several segments match, their input order decides which one is returned.
		/// </summary>
		public static LogbookSegment GetPrevious(this IEnumerable<LogbookSegment> segments, DateTime dateTime)
		{
			if (segments == null)
				return null;

			return segments.FirstOrDefault(
				entry => entry.StartTime.Date < dateTime.Date
					&& entry.EndTime.GetValueOrDefault().Date >= dateTime.Date
					&& entry.EventType.IsDutyStatus());
		}

		public static List<LogbookSegment> SortSegments(this IEnumerable<LogbookSegment> segments)
		{
            // OrderHint breaks ties between segments that share a StartTime.
            return segments.OrderBy(t => t.StartTime).ThenBy(t => t.OrderHint).ToList();
        }

		public static IEnumerable<LogbookSegment> GetSegmentsForDay(this IEnumerable<LogbookSegment> segments, DateTime today)
		{
			// Keeps segments whose StartTime falls in the range from today up to but not including
			// one day later. If today is not a midnight value, this window shifts with it.
			return segments.Where(c => c.StartTime >= today && c.StartTime < today.AddDays(1));
		}

		public static IEnumerable<T> DropLast<T>(this IEnumerable<T> enumerable)
		{
			// Enumerates the sequence twice, once to count it and once to take from it. An empty
			// input gives Take(-1), which yields nothing.
			return enumerable.Take(enumerable.Count() - 1);
		}
	}
}
