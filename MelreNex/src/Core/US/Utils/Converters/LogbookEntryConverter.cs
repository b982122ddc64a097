/*
 * Converts between logbook entries and logbook segments. The main list overload walks the entries
 * in order and pairs each duty-status entry with the next one that closes it. Each non-duty-status
 * event gets its own same-entry segment, the last open duty status gets a segment with no end
 * entry, and the result is sorted by StartTime. The other overloads build single segments from an
 * entry and its successor, or from violations. ConvertBack turns segments back into entries,
 * reusing each segment's AssociatedEntry when it has one. Services that are not passed in are
 * resolved from the Mvx container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Platform;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Utils.Converters
{
    /// <summary>
    /// Helper class for converting LogbookEntry objects to LogbookSegment objects and back.
    /// </summary>
    public static class LogbookEntryConverter
    {
        /// <summary>
        /// Converts the specified entries
        /// </summary>
        /// <param name="entries">The entries.</param>
        /// <param name="ignoreRemovedEntries">if set to <c>true</c> [ignore removed entries].</param>
        /// <param name="commonFunctions">ICommonFunctions can just be passed in, otherwise will be resolved if null</param>
        /// <param name="timerManager">ITimerManager can just be passed in, otherwise will be resolved if null</param>
        /// <returns></returns>
        public static List<LogbookSegment> Convert(IList<LogbookEntry> entries, bool ignoreRemovedEntries = false, ICommonFunctions commonFunctions = null, ITimeManager timerManager = null)
        {
            if (commonFunctions == null)
            {
                commonFunctions = Mvx.Resolve<ICommonFunctions>();
            }

            // Both services are resolved before the empty-input check, so even an empty call needs
            // them registered in Mvx.
            if (timerManager == null)
            {
                timerManager = Mvx.Resolve<ITimeManager>();
            }

            List<LogbookSegment> result = new List<LogbookSegment>();

            // Null or empty input gives an empty list, never null.
            if (entries == null || entries.Count <= 0)
            {
                return result;
            }

            // Holds the latest duty-status entry whose segment is still open; it is null until the
            // first duty-status entry is seen.
            LogbookEntry currentDutyStatus = null;

            for (int i = 0; i < entries.Count; i++)
            {
                LogbookEntry entry = entries[i];

                // A new duty-status entry closes the open segment, which runs from
                // currentDutyStatus to this entry. For example, OFF 8:00, DRIVE 9:00, a non-duty
                // event at 9:30 and ON 10:00 give OFF→DRIVE, the event→itself, DRIVE→ON and ON→no
                // end.
                if (currentDutyStatus != null && entry.EventType.IsDutyStatus())
                {
                    // With ignoreRemovedEntries, a REMOVED entry does not close the open segment.
                    // It does not become currentDutyStatus below, so the open segment stays
                    // open.
                    if (ignoreRemovedEntries)
                    {
                        if (entry.RevisionType != RevisionType.REMOVED)
                        {
                            result.Add(new LogbookSegment(currentDutyStatus, entry, timerManager));
                            UpdateSegmentOdo(result);
                        }
                    }
                    else
                    {
                        // Without the flag, every duty-status entry closes the open segment,
                        // including REMOVED ones.
                        result.Add(new LogbookSegment(currentDutyStatus, entry, timerManager));
                        UpdateSegmentOdo(result);
                    }
                }

                if (entry.EventType.IsDutyStatus())
                {
                    // A REMOVED duty-status entry becomes the open status only when
                    // ignoreRemovedEntries is false.
                    if (!ignoreRemovedEntries || entry.RevisionType != RevisionType.REMOVED)
                    {
                        currentDutyStatus = entry;
                    }
                }
                else
                {
                    // A non-duty-status event gets a segment that starts and ends on itself and
                    // leaves the open duty segment untouched.
                    result.Add(new LogbookSegment(entry, entry, timerManager));
                }


                // On the last entry the still-open duty status gets a segment with a null end
                // entry. If the list holds no duty-status entries, no such segment is added.
                if (currentDutyStatus != null && i == (entries.Count - 1))
                {
                    result.Add(new LogbookSegment(currentDutyStatus, null, timerManager) );
                }
            }

            // Segments were added in close order, not start order, so they are sorted here.
            // OrderBy is stable, so segments with equal start times keep their insertion order.
            return result.OrderBy(a => a.StartTime).ToList();
        }

        /// <summary>
        /// Looks at the two most recently added segments in insertion order, which may include a
        /// non-duty segment between drives. When both are drive segments, the earlier one takes the
        /// later one's end reading. For example, ends of 100 and 150 leave the earlier segment
        /// ending at 150.
        /// </summary>
        private static void UpdateSegmentOdo(IReadOnlyList<LogbookSegment> result)
        {
            // With fewer than two segments there is no pair to compare.
            if (result.Count <= 1) return;

            var previous = result[result.Count - 2];
            var current = result.Last();

            if (previous.EventType.IsDrive() && current.EventType.IsDrive())
                previous.OdoReadingEnd = current.OdoReadingEnd;
        }

        /// <summary>
        /// Converts the specified entries.
        /// </summary>
        /// <param name="entriesToConvert">The entries to convert.</param>
        /// <param name="entryManager">The entry manager.</param>
        /// <param name="commonFunctions">ICommonFunctions can just be passed in, otherwise will be resolved if null</param>
        /// <param name="timerManager">ITimerManager can just be passed in, otherwise will be resolved if null</param>
        /// <returns></returns>
        public static List<LogbookSegment> Convert(IList<LogbookEntry> entriesToConvert, ILogbookEntryManager entryManager, ICommonFunctions commonFunctions = null, ITimeManager timerManager = null)
        {
            var result = new List<LogbookSegment>();
            if (entriesToConvert == null || entriesToConvert.Count <= 0)
            {
                return result;
            }
            if (commonFunctions == null)
            {
                commonFunctions = Mvx.Resolve<ICommonFunctions>();
            }

            if (timerManager == null)
            {
                timerManager = Mvx.Resolve<ITimeManager>();
            }

            // Delegates with ignoreRemovedEntries false, so REMOVED duty entries still close
            // segments. The segments are then copied into a new list.
            result.AddRange(Convert(entriesToConvert, false, commonFunctions, timerManager));
            return result;
        }

        public static LogbookSegment Convert(LogbookEntry entryToConvert)
        {
            // The entry manager is resolved before the null check, so it must be registered even
            // for a null entry.
            var entryManager = Mvx.Resolve<ILogbookEntryManager>();
            if (entryToConvert == null)
            {
                return null;
            }

            // The successor comes from the entry manager, and its out value is discarded.
            var next = entryManager.GetNextLogbookEntry(entryToConvert, out _);
            return new LogbookSegment(entryToConvert, next);
        }

        public static LogbookSegment Convert(List<LogbookEntry> entries, LogbookEntry entryToConvert, DateTime now)
        {
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            if (entryToConvert == null)
            {
                return null;
            }

            // The successor is searched only within the given list, skipping REMOVED entries.
            var next = commonFunctions.FindNextEntry(entries, entryToConvert, ignoreRemovedEntries: true);

            return new LogbookSegment(entryToConvert, next);
        }

        public static LogbookSegment Convert(LogbookEntry entryToConvert, LogbookEntry next)
        {
            if (entryToConvert == null)
            {
                return null;
            }

            // A null next is passed straight through to the segment.
            return new LogbookSegment(entryToConvert, next);
        }

        public static List<LogbookSegment> Convert(IList<LogbookViolation> violations, bool ignoreRemovedEntries = false, 
            ITimeManager timeManager = null)
        {
            // A null or empty violation list gives an empty list.
            if (violations == null || violations != null && violations.Count <= 0)
            {
                return new List<LogbookSegment>();
            }

            // Each violation is converted by the single-violation overload. Null items become null
            // segments, and a null timeManager is resolved again on each call.
            return violations.Select(a => Convert(a, timeManager)).ToList();
        }

        public static LogbookSegment Convert(LogbookViolation violation, ITimeManager timeManager = null)
        {
            if (violation == null) return null;

            if (timeManager == null)
            {
                timeManager = Mvx.Resolve<ITimeManager>();
            }

            var res = new LogbookSegment(violation, timeManager);
            // If the end timestamp cannot be converted to local time, the segment ends at its own
            // start, which makes it zero-length.
            res.EndTime = timeManager.ToLocalDateTime(violation.EntryEndTimeStamp) ?? res.StartTime;

            // Notes are never left null, so callers can enumerate them directly.
            res.AssociatedNotes = violation.Notes ?? new List<LogbookNote>();
            return res;
        }
        /// <summary>
        /// To be used with the complete removal of the HOSContext class. To turn all logbooks into Logbook entries, which is beneficial for DB storage
        /// </summary>
        /// <param name="entryToConvert"></param>
        /// <returns></returns>
        public static IList<LogbookEntry> ConvertBack(IList<LogbookSegment> entryToConvert, ITimeManager timeManager)
        {
            // A null segment list gives an empty list, while null items inside it become null
            // entries.
            var result = entryToConvert?.Select(logbookEntryWrapper => ConvertBack(logbookEntryWrapper, timeManager)).ToList();
            if (result == null)
            {
                result = new List<LogbookEntry>();
            }
            return result;
        }

        /// <summary>
        /// To be used with the complete removal of the HOSContext class. To turn all logbook segments into Logbook entries, which is beneficial for DB storage
        /// </summary>
        /// <param name="entryToConvert"></param>
        /// <returns></returns>
        public static LogbookEntry ConvertBack(LogbookSegment entryToConvert, ITimeManager timeManager)
        {
            if (entryToConvert == null) return null;
            // A segment that wraps an entry returns that same entry object, and none of the
            // segment's current values are copied onto it.
            var result = entryToConvert.AssociatedEntry;
            if (result == null)
            {
                // Otherwise a new entry is built from the segment's fields. The start time is
                // passed through timeManager.ToUniversalTime, because segment times are handled as
                // local times.
                result = new LogbookEntry
                {
                    Id = entryToConvert.ID,
                    Period = entryToConvert.PeriodId,
                    EventType = entryToConvert.EventType,
                    EntryType = entryToConvert.EntryType,
                    DepotStatus = entryToConvert.DepotStatus,
                    EntryTimeStamp = timeManager.ToUniversalTime(entryToConvert.StartTime),
                    Odo = entryToConvert.OdoReadingStart,
                    Address = entryToConvert.LocationText,
                    Attributes = entryToConvert.Attributes,
                    TimeStamp = entryToConvert.TimeStamp,
                    Latitude = entryToConvert.StartLatitude,
                    Longitude = entryToConvert.StartLongitude,
                    ManualAddress = entryToConvert.ManualLocationText,
                    DriverSignature = entryToConvert.DriverSignatureContent,
                    SyncStatus = entryToConvert.Status,
                    Device = entryToConvert.DeviceId,
                    RevisionType = entryToConvert.RevisionType,
                    VehicleRego = entryToConvert.VehicleRego,
                    RevisionSupersededTimeStamp = entryToConvert.RevisionSupersededTimeStamp,
                    RevisionEditor = entryToConvert.RevisionEditor,
                    OriginalEntry = entryToConvert.OriginalEntry,
                    IsPendingEntry = entryToConvert.IsPendingEntry,
                    Order = entryToConvert.OrderHint,
                    Sequence = entryToConvert.Sequence,
                    Notes = entryToConvert.AssociatedNotes
                };
            }

            return result;
        }
    }
}
