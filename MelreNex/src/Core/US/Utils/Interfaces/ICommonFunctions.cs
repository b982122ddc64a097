/*
 * Declares one contract for shared helpers over logbook data: ordering entries, segments and
 * violations; converting enums to and from their string codes; locating neighbouring entries;
 * copying notes and segments; formatting durations, odometer readings and addresses; comparing and
 * cleaning dates; and reading or writing keyed values inside an attribute string.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.ViewModels;
using MelreNex.Core.US.ViewModels.HOS;
using MelreNex.US.Logbook;
using MelreNex.US.Vehicle;

namespace MelreNex.Core.US.Utils.Interfaces
{
    public interface ICommonFunctions
    {
        string GetSnapshotIdentifier(Guid guid);
        /// <summary>
        /// The Sorted overloads accept any sequence and return a List, so callers get an indexable
        /// result they can pass to the IList-based lookups below.
        /// </summary>
        List<LogbookEntry> Sorted(IEnumerable<LogbookEntry> entries);
        List<LogbookSegment> Sorted(IEnumerable<LogbookSegment> entries);
        List<LogbookViolation> Sorted(IEnumerable<LogbookViolation> violations);
        List<LogbookEntry> SortedDesc(IEnumerable<LogbookEntry> entries);
        string GetRevisionTypeCode(RevisionType revisionType);
        OdometerReadingSourceEnum GetOdometerReadingSourceTypeByCode(string odometerReadingSourceTypeCode);
        string GetOdometerReadingSourceCode(OdometerReadingSourceEnum source);

        LogbookEntry FindPreviousEntry(IList<LogbookEntry> entries,
            LogbookEntry currentLogbookEntry);

        /// <summary>
        /// With the defaults, ignoreRemovedEntries is off and sort is on; callers whose entries are
        /// already ordered can pass sort as false.
        /// </summary>
        LogbookEntry FindNextEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry,
            bool ignoreRemovedEntries = false, bool sort = true);

        /// <summary>
        /// The overloads differ by element type: raw entries give a LogbookEntryResult, while
        /// segments give a LogbookEntryWrapperResult.
        /// </summary>
        LogbookEntryResult FindEntriesAround(List<LogbookEntry> entries, LogbookEntry currentLogbookEntry);
        LogbookEntryWrapperResult FindEntriesAround(List<LogbookSegment> entries, LogbookSegment currentLogbookEntry);

        LogbookNote CloneLogbookNote(LogbookNote note);
        RevisionType GetRevisionTypeByCode(string revisionTypeCode);

        string AddManualLocationPrefixToLocation(string locationText);
        string CleanLocationForDisplay(string location, string prefix);

        /// <summary>
        /// The nullable return leaves room for a code that maps to no violation type, so callers
        /// must check for a value.
        /// </summary>
        LogbookViolationType? GetViolationType(string violationType);
        LogbookSegment CopyLogbookWrapper(LogbookSegment toCopy, bool excludeOdo = false);
        bool GetAttributeValueAsBool(string attributes, string key);
        string FormatDuration(double durationInSecs, bool onlyHours);

        /// <summary>
        /// The default format holds the composite-format placeholders {0} and {1}, so a custom
        /// format should keep those same two indexes.
        /// </summary>
        string FormatDurationToHoursMinutes(TimeSpan timeSpan, string format = "{0}h:{1}m");

        string FormatDurationToHoursMinutesFromSeconds(double seconds, String format);
        string FormatDurationToHoursMinutesFromSeconds(double seconds);
        /// <summary>
        /// Both bounds are nullable DateTime values, so callers may pass a missing start or end.
        /// </summary>
        double GetDurationInSeconds(DateTime? startDateTime, DateTime? endDateTime);
        string FormatOdometer(double odometer);
        string GetDurationText(double duration);
        string FormatAddress(string street, string suburb, string city, string postcode);
        string FormatSecondsToHours(double durationInSecs, string suffix);
        string FormatSecondsToMinutes(double durationInSecs, string suffix);
        MessageStatus ConvertToEnum(string status);
        string ConvertToString(MessageStatus status);
        string EncodeToBase64Utf8(string toEncode);
        string DecodeFromBase64Utf8(string toDecode);

        string GetLogbookEventTypeCode(LogbookEventType logType);
        LogbookEventType GetLogbookEventTypeByCode(string logbookEventTypeCode);
        LogbookEntryType GetLogbookEntryTypeByCode(string entryTypeCode);

        string GetLogbookEntryTypeCode(LogbookEntryType entryType);
        UpdateStatus GetUpdateStatusByCode(string updateStatus);
        string GetUpdateStatusCode(UpdateStatus updateStatus);
        VehicleSafetyStatus GetVehicleSafetyStatusByCode(string vehicleSafetyStatus);
        string GetVehicleSafetyStatusCode(VehicleSafetyStatus vehicleSafetyStatus);
        int CompareDatePartOnly(DateTime date1, DateTime date2);
        bool ValidDate(DateTime date);
        DateTime CleanTime(DateTime date);

        double GetTimeDifferenceInSecondsMinutesPrecision(DateTime startTime, DateTime endTime);
        int CompareDateTime(DateTime date1, DateTime date2);
        int CompareDateTimeWithSeconds(DateTime date1, DateTime date2);
        DateTime DateFromJavaEpoch(long timeStamp);
        string GetAttributeValue(string attributes, string key);
        /// <summary>
        /// C# strings are immutable, so the updated attribute string comes back as the result and
        /// must replace the caller's copy.
        /// </summary>
        string SetAttributeValue(string attributes, string key, string value);
        /// <summary>
        /// The nullable result lets a reading be absent instead of a sentinel number.
        /// </summary>
        double? ParseOdometerReading(string odString);
    }
}
