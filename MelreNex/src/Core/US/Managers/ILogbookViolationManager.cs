/*
 * Declares violation handling for the logbook. It covers creating, saving, versioning and
 * invalidating violations, querying them by date or by sync failure, and filtering them to one
 * day. It also produces the display text and system notes for violation types.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Managers
{
    public interface ILogbookViolationManager
	{
		LogbookViolation AddAndSaveViolation(DateTime violationTime, LogbookViolationType violationType);

		/// <summary>
		/// This returns an int and takes a start time that bounds which violations the call covers.
		/// </summary>
		int InvalidateAndVersionViolationsAfterDateTime(DateTime startTime);

		IEnumerable<LogbookViolation> DutyPeriodViolations { get; }

		/// <summary>
		/// overwriteRevisionType is optional and defaults to true.
		/// </summary>
		LogbookViolation VersionLogbookViolation(
			string id,
			DateTime now,
			RevisionType revisionType,
			bool overwriteRevisionType = true);

		List<LogbookViolation> GetViolationsFromDate(DateTime startDateTime);

		/// <summary>
		/// now is nullable and optional, so callers may omit it.
		/// </summary>
		LogbookViolation CreateLogbookViolation(LogbookViolationType violationType, DateTime violationDateTime, DateTime? now = null);

		/// <summary>
		/// This and GetDutyPeriodViolationTextAttribute both map an attributes string to display
		/// text.
		/// </summary>
		string GetViolationTextAttribute(string attributes);

		string GetDutyPeriodViolationTextAttribute(string attributes);

		string GetViolationSystemNote(LogbookViolationType violationType);

		void DeleteAllLogbookViolations();

		void Update();

        List<LogbookViolation> GetLogbookViolationsFailedToSync(long? driverId);

		string GetViolationTypeText(LogbookRuleModel currentRule, LogbookViolationType violationType);

	    void Reset();

        /// <summary>
        /// This method:
        ///  - filters by the effective violations
        ///  - then filters by the day passed in
        /// </summary>
        List<LogbookViolation> FilterForDay(IEnumerable<LogbookViolation> violations, DateTime dayUtc);
    }
}
