using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;
using System;
using System.Collections.Generic;

namespace MelreNex.Android.US.ViewControllers {
	/// <summary>
	/// Adds, stops and checks hours-of-service violations in the logbook. Duration arguments are in
	/// seconds, as the parameter names state.
	/// </summary>
	public interface LogbookViolationBehavior {
		/// <summary>
		/// Add the violation to the logbook
		/// </summary>
		/// <param name="violationTime">Time at which the violation occurred</param>
		/// <param name="violationType">Type of violation</param>
		/// <returns>The entry added</returns>
		LogbookEntry AddOverworkViolation(DateTime violationTime, LogbookViolationType violationType);

		/// <summary>
		/// Records a work day limit violation at the given time and returns the new entry.
		/// </summary>
		LogbookEntry AddWorkDayLimitViolation(DateTime violationTime);

		LogbookEntry AddInsufficientBreakViolation(LogbookViolationType violationType, DateTime violationTime, double restDuration);

		/// <summary>
		/// Stops any continuing violations and adds the stop violation entry to the log
		/// </summary>
		/// <param name="endTime">time of the marker</param>
		/// <param name="entryEndTime">use with >5 min rule, starts the off duty time</param>
		/// <param name="isFinishWork">Is the work period being finished</param>
		void StopOverworkViolation(DateTime endTime, DateTime entryEndTime, bool isFinishWork);

		ViolationMarkerStyle GetViolationMarkerStyle();

		/// <summary>
		/// Returns the violation time. The out values report whether an overwork violation occurred
		/// and its type.
		/// </summary>
		DateTime CheckForOverworkViolation(
			LogbookRuleModel currentRule,
			double durationBeforeBreak,
			double drivingTimeSeconds,
			double workDaySeconds,
			double workPeriodSeconds,
			DateTime currentTime,
			out bool isOverworkViolation,
			out LogbookViolationType violationType);

		/// <summary>
		/// Each check returns true on a violation and gives its time through violationTime.
		/// </summary>
		bool CheckForUnsatisfiedRestViolation(
			LogbookRuleModel currentRule,
			double durationAfterBreak,
			DateTime startTime,
			DateTime currentTime,
			out DateTime violationTime);
		/// <summary>
		/// The day's entries are passed so the driving check can look at more than the summed
		/// totals.
		/// </summary>
		bool CheckForDrivingLimitViolation(
			LogbookRuleModel currentRule,
			IList<LogbookEntry> dayEntries,
			double workDaySeconds,
			double drivingTimeSeconds,
			DateTime startTime,
			DateTime drivingWindowEndTime,
			out DateTime violationTime);

		bool CheckForDrivingWindowLimitViolation(
			LogbookRuleModel currentRule,
			double workDaySeconds,
			DateTime startTime,
			DateTime drivingWindowEndTime,
			out DateTime violationTime);

		bool CheckForDutyPeriodViolation(
			LogbookRuleModel currentRule,
			double workPeriodSeconds,
			DateTime startTime,
			DateTime currentTime,
			out DateTime violationTime);

		bool CheckForInsufficientBreak(
			LogbookRuleModel currentRule,
			LogbookBreakType breakType,
			DateTime entryTime,
			DateTime currentTime);

		/// <summary>
		/// Both methods take the attribute string and return the text derived from it.
		/// </summary>
		string GetViolationTextAttribute(string attributes);
		string GetDutyPeriodViolationTextAttribute(string attributes);
	}
}
