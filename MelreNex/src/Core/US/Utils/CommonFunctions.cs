/*
 * Stateless helpers behind ICommonFunctions. Enumeration values become upper-case codes and read
 * back through two private helpers. Entries, segments and violations are put in time order before
 * neighbours are looked up by id. Durations in seconds pass through FormatDurationToHoursMinutes
 * to become text. Dates are compared or trimmed at second or minute precision, and Java epoch
 * milliseconds become UTC times. No method keeps state between calls, so they can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelreNex.Core.US.Utils
{
    /// <summary>
    /// Shared helpers for entry attributes, durations, entry order and codes. A code is the
    /// enumeration member's name in capitals; an unknown code reads as the default member.
    /// </summary>
    public class CommonFunctions : ICommonFunctions
    {
        #region Attributes and codes

        public string GetAttributeValue(string attributes, string key)
        {
            // Reading a key is left to LogbookAttributes; GetAttributeValueAsBool builds on this
            // result.
            return LogbookAttributes.GetValue(attributes, key);
        }

        public bool GetAttributeValueAsBool(string attributes, string key)
        {
            // Only text that parses as a boolean and is true gives true. A missing key, other text
            // or "False" gives false, and bool.TryParse ignores case, so "TRUE" counts.
            return bool.TryParse(GetAttributeValue(attributes, key), out var value) && value;
        }

        public string SetAttributeValue(string attributes, string key, string value)
        {
            // A null, empty or whitespace string starts a fresh object; any other text must be a
            // JSON object or JObject.Parse throws. An existing key is overwritten, and
            // Formatting.None keeps the result on one line, e.g. setting "a" to "1" on "{}" gives
            // {"a":"1"}.
            var json = string.IsNullOrWhiteSpace(attributes) ? new JObject() : JObject.Parse(attributes);
            json[key] = value;
            return json.ToString(Formatting.None);
        }

        public string GetSnapshotIdentifier(Guid guid)
        {
            // The default Guid format gives 32 lower-case hex digits in hyphen-separated groups,
            // 36 characters in all.
            return guid.ToString();
        }

        public string GetRevisionTypeCode(RevisionType revisionType) => Code(revisionType);

        public RevisionType GetRevisionTypeByCode(string revisionTypeCode) => FromCode<RevisionType>(revisionTypeCode);

        public string GetOdometerReadingSourceCode(OdometerReadingSourceEnum source) => Code(source);

        public OdometerReadingSourceEnum GetOdometerReadingSourceTypeByCode(string odometerReadingSourceTypeCode) => FromCode<OdometerReadingSourceEnum>(odometerReadingSourceTypeCode);

        public string GetLogbookEventTypeCode(LogbookEventType logType) => Code(logType);

        public LogbookEventType GetLogbookEventTypeByCode(string logbookEventTypeCode) => FromCode<LogbookEventType>(logbookEventTypeCode);

        public string GetLogbookEntryTypeCode(LogbookEntryType entryType) => Code(entryType);

        public LogbookEntryType GetLogbookEntryTypeByCode(string entryTypeCode) => FromCode<LogbookEntryType>(entryTypeCode);

        public string GetUpdateStatusCode(UpdateStatus updateStatus) => Code(updateStatus);

        public UpdateStatus GetUpdateStatusByCode(string updateStatus) => FromCode<UpdateStatus>(updateStatus);

        public string GetVehicleSafetyStatusCode(VehicleSafetyStatus vehicleSafetyStatus) => Code(vehicleSafetyStatus);

        public VehicleSafetyStatus GetVehicleSafetyStatusByCode(string vehicleSafetyStatus) => FromCode<VehicleSafetyStatus>(vehicleSafetyStatus);

        public string ConvertToString(MessageStatus status) => Code(status);

        public MessageStatus ConvertToEnum(string status) => FromCode<MessageStatus>(status);

        /// <summary>
        /// Null for no text or an unknown type.
        /// </summary>
        public LogbookViolationType? GetViolationType(string violationType)
        {
            // Case is ignored as in FromCode, but a miss gives null instead of the zero value, so
            // a caller can tell an unknown type from a real one.
            return Enum.TryParse(violationType, true, out LogbookViolationType type) ? type : (LogbookViolationType?)null;
        }

        /// <summary>
        /// The member name is upper-cased with the invariant culture, e.g. RevisionType.Remove
        /// becomes "REMOVE"; a value with no member gives its number as text.
        /// </summary>
        private static string Code(Enum value) => value.ToString().ToUpperInvariant();

        /// <summary>
        /// Case is ignored, so "REMOVE" and "remove" both read back. Null, empty or unknown text
        /// gives default(T), the value zero. Enum.TryParse also accepts numeric text, so "3" gives
        /// the value 3.
        /// </summary>
        private static T FromCode<T>(string code) where T : struct => Enum.TryParse(code, true, out T value) ? value : default(T);

        public string EncodeToBase64Utf8(string toEncode)
        {
            // The text is taken as UTF-8 bytes before encoding, e.g. "é" is two bytes and gives
            // "w6k="; null input throws.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode));
        }

        public string DecodeFromBase64Utf8(string toDecode)
        {
            // Text that is not valid Base64 throws FormatException, while bytes that are not valid
            // UTF-8 become replacement characters rather than an error.
            return Encoding.UTF8.GetString(Convert.FromBase64String(toDecode));
        }

        #endregion

        #region Entry order

        public List<LogbookEntry> Sorted(IEnumerable<LogbookEntry> entries)
        {
            // Ties on the timestamp fall back to Order; OrderBy is stable, so entries equal in
            // both keys keep their input order.
            return entries.OrderBy(e => e.EntryTimeStamp).ThenBy(e => e.Order).ToList();
        }

        public List<LogbookSegment> Sorted(IEnumerable<LogbookSegment> entries)
        {
            // Segments are ordered by the SortSegments extension instead of the
            // timestamp-and-order keys used for entries and violations.
            return entries.SortSegments();
        }

        public List<LogbookViolation> Sorted(IEnumerable<LogbookViolation> violations)
        {
            return violations.OrderBy(v => v.EntryTimeStamp).ThenBy(v => v.Order).ToList();
        }

        public List<LogbookEntry> SortedDesc(IEnumerable<LogbookEntry> entries)
        {
            // The ascending list is reversed whole, so entries equal on time and order also come
            // out reversed against their input order.
            return Enumerable.Reverse(Sorted(entries)).ToList();
        }

        public LogbookEntry FindPreviousEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry)
        {
            // Going through FindEntriesAround means a duty status only gets a duty status as its
            // previous entry, unlike FindNextEntry, which considers every entry.
            return FindEntriesAround(entries.ToList(), currentLogbookEntry).Previous;
        }

        public LogbookEntry FindNextEntry(IList<LogbookEntry> entries, LogbookEntry currentLogbookEntry, bool ignoreRemovedEntries = false, bool sort = true)
        {
            var ordered = sort ? Sorted(entries) : entries.ToList();
            // Matching is by Id, so the current entry need not be the same instance; if it is
            // absent the result is null.
            var index = ordered.FindIndex(e => e.Id == currentLogbookEntry.Id);
            // With ignoreRemovedEntries, entries marked Remove are skipped, e.g. sorted A, B
            // (removed), C from A gives B normally and C when ignoring. With sort false the
            // caller's order is used as given.
            return index < 0 ? null : ordered.Skip(index + 1).FirstOrDefault(e => !ignoreRemovedEntries || e.RevisionType != RevisionType.Remove);
        }

        /// <summary>
        /// The neighbours in time order, matched by id; a duty status has duty statuses for
        /// neighbours.
        /// </summary>
        public LogbookEntryResult FindEntriesAround(List<LogbookEntry> entries, LogbookEntry currentLogbookEntry)
        {
            // When the current entry is not a duty status every entry stays; otherwise only duty
            // statuses stay, so other events between two duty changes are never neighbours. If the
            // current entry is missing, index is -1 and both neighbours are null.
            var ordered = Sorted(entries).Where(e => !currentLogbookEntry.EventType.IsDutyStatus() || e.EventType.IsDutyStatus()).ToList();
            var index = ordered.FindIndex(e => e.Id == currentLogbookEntry.Id);
            return new LogbookEntryResult
            {
                Previous = index > 0 ? ordered[index - 1] : null,
                Next = index >= 0 && index + 1 < ordered.Count ? ordered[index + 1] : null
            };
        }

        public LogbookEntryWrapperResult FindEntriesAround(List<LogbookSegment> entries, LogbookSegment currentLogbookEntry)
        {
            var ordered = Sorted(entries).Where(e => !currentLogbookEntry.EventType.IsDutyStatus() || e.EventType.IsDutyStatus()).ToList();
            // Matched by ID. A segment that is not found gives the given segment as Current and no
            // neighbours; a found one gives the instance from the sorted list.
            var index = ordered.FindIndex(e => e.ID == currentLogbookEntry.ID);
            return new LogbookEntryWrapperResult
            {
                Previous = index > 0 ? ordered[index - 1] : null,
                Current = index >= 0 ? ordered[index] : currentLogbookEntry,
                Next = index >= 0 && index + 1 < ordered.Count ? ordered[index + 1] : null
            };
        }

        /// <summary>
        /// A new note with the same content, to be stored under its own id.
        /// </summary>
        public LogbookNote CloneLogbookNote(LogbookNote note)
        {
            // The constructor takes log id, text, position and type; creation time and revision
            // fields are then copied, so the clone keeps the original's revision state.
            return new LogbookNote(note.LogId, note.Note, note.Latitude, note.Longitude, note.NoteType)
            {
                CreatedTimeStamp = note.CreatedTimeStamp,
                RevisionType = note.RevisionType,
                RevisionSupersededTimeStamp = note.RevisionSupersededTimeStamp
            };
        }

        public LogbookSegment CopyLogbookWrapper(LogbookSegment toCopy, bool excludeOdo = false)
        {
            var copy = new LogbookSegment(toCopy);
            // When excludeOdo is false, the three odometer values are assigned from the source
            // after construction; when it is true they stay as the copy constructor set them.
            if (!excludeOdo)
            {
                copy.OdoReading = toCopy.OdoReading;
                copy.OdoReadingStart = toCopy.OdoReadingStart;
                copy.OdoReadingEnd = toCopy.OdoReadingEnd;
            }

            return copy;
        }

        #endregion

        #region Locations, odometers and durations

        public string AddManualLocationPrefixToLocation(string locationText)
        {
            // The prefix is added once: null or empty text comes back unchanged and already
            // prefixed text is not prefixed again, e.g. "Main St" becomes "(M) Main St".
            return string.IsNullOrEmpty(locationText) || locationText.StartsWith(LabelUtil.ManualLocationTextPrefix)
                ? locationText
                : LabelUtil.ManualLocationTextPrefix + locationText;
        }

        public string CleanLocationForDisplay(string location, string prefix)
        {
            // One leading prefix is stripped; a null location or empty prefix returns the location
            // as is, e.g. "(M) Main St" with "(M) " gives "Main St".
            return location != null && !string.IsNullOrEmpty(prefix) && location.StartsWith(prefix) ? location.Substring(prefix.Length) : location;
        }

        public string FormatAddress(string street, string suburb, string city, string postcode)
        {
            // Null, empty or whitespace parts are dropped so no doubled commas appear, e.g. ("A",
            // "", "B", null) gives "A, B".
            return string.Join(", ", new[] { street, suburb, city, postcode }.Where(part => !string.IsNullOrWhiteSpace(part)));
        }

        public string FormatOdometer(double odometer)
        {
            // Rounded to at most one decimal with a dot in any culture: 12345.67 gives "12345.7"
            // and 100.0 gives "100".
            return odometer.ToString("0.#", CultureInfo.InvariantCulture);
        }

        public double? ParseOdometerReading(string odString)
        {
            // NumberStyles.Float allows whitespace, a sign, a dot decimal and an exponent, but no
            // thousands separators, so "1,234" gives null.
            return double.TryParse(odString, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : (double?)null;
        }

        public double GetDurationInSeconds(DateTime? startDateTime, DateTime? endDateTime)
        {
            // A missing end gives 0; an end before the start gives a negative value.
            return startDateTime.HasValue && endDateTime.HasValue ? (endDateTime.Value - startDateTime.Value).TotalSeconds : 0;
        }

        /// <summary>
        /// Under an hour only the minutes part of the format is used, e.g. "0m".
        /// </summary>
        public string FormatDurationToHoursMinutes(TimeSpan timeSpan, string format = "{0}h:{1}m")
        {
            // The cast truncates toward zero, so 90 minutes gives 1 hour and 30 minutes, and -90
            // minutes gives -1.
            var hours = (int)timeSpan.TotalHours;
            // With zero hours the format is cut to begin at "{1}", so the default becomes "{1}m"
            // and 45 minutes gives "45m"; a format without "{1}" is used whole. Minutes are
            // absolute, so -30 minutes also shows "30m".
            return string.Format(hours == 0 && format.Contains("{1}") ? format.Substring(format.IndexOf("{1}")) : format, hours, Math.Abs(timeSpan.Minutes));
        }

        public string FormatDurationToHoursMinutesFromSeconds(double seconds, string format)
        {
            return FormatDurationToHoursMinutes(TimeSpan.FromSeconds(seconds), format);
        }

        public string FormatDurationToHoursMinutesFromSeconds(double seconds)
        {
            return FormatDurationToHoursMinutes(TimeSpan.FromSeconds(seconds));
        }

        public string GetDurationText(double duration)
        {
            return FormatDurationToHoursMinutesFromSeconds(duration);
        }

        public string FormatDuration(double durationInSecs, bool onlyHours)
        {
            // For 5400 seconds, onlyHours gives "1.5h" with the current culture's decimal mark;
            // otherwise the result is "1h:30m".
            return onlyHours ? FormatSecondsToHours(durationInSecs, "h") : FormatDurationToHoursMinutesFromSeconds(durationInSecs);
        }

        public string FormatSecondsToHours(double durationInSecs, string suffix)
        {
            return TimeSpan.FromSeconds(durationInSecs).ToHours() + suffix;
        }

        public string FormatSecondsToMinutes(double durationInSecs, string suffix)
        {
            // Up to two decimals in the current culture, e.g. 90 seconds gives "1.5" before the
            // suffix.
            return TimeSpan.FromSeconds(durationInSecs).ToMinutes() + suffix;
        }

        #endregion

        #region Dates

        /// <summary>
        /// Seconds from start to end, both taken to the minute.
        /// </summary>
        public double GetTimeDifferenceInSecondsMinutesPrecision(DateTime startTime, DateTime endTime)
        {
            // Trimming each end first means 10:00:59 to 10:01:00 counts as 60 seconds rather than
            // one.
            return (DateUtil.ClearSeconds(endTime) - DateUtil.ClearSeconds(startTime)).TotalSeconds;
        }

        public int CompareDatePartOnly(DateTime date1, DateTime date2)
        {
            // The time of day is ignored; the result is negative, zero or positive, as with
            // CompareTo.
            return date1.Date.CompareTo(date2.Date);
        }

        public int CompareDateTime(DateTime date1, DateTime date2)
        {
            return DateUtil.CompareDateTime(date1, date2);
        }

        public int CompareDateTimeWithSeconds(DateTime date1, DateTime date2)
        {
            // Sub-second ticks are removed from both values first, so 10:00:00.2 and 10:00:00.9
            // compare equal, while different seconds do not.
            return DateTime.Compare(date1.AddTicks(-(date1.Ticks % TimeSpan.TicksPerSecond)), date2.AddTicks(-(date2.Ticks % TimeSpan.TicksPerSecond)));
        }

        public bool ValidDate(DateTime date)
        {
            // default(DateTime) equals MinValue, so an unset value counts as invalid.
            return date != DateTime.MinValue && date != DateTime.MaxValue;
        }

        /// <summary>
        /// The time to the minute.
        /// </summary>
        public DateTime CleanTime(DateTime date)
        {
            return DateUtil.ClearSeconds(date);
        }

        public DateTime DateFromJavaEpoch(long timeStamp)
        {
            // Milliseconds since the Unix epoch; the result has Kind Utc, and values outside the
            // DateTimeOffset range throw.
            return DateTimeOffset.FromUnixTimeMilliseconds(timeStamp).UtcDateTime;
        }

        #endregion
    }
}
