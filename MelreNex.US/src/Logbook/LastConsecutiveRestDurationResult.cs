/*
 * Holds the outcome of a rest-period calculation over logbook entries: the entries, start and end
 * times, sleeper-berth and equivalence flags, and several partial durations. Duration is in
 * seconds, as the two computed checks compare it against hour counts multiplied by 3600. The
 * sleeper check accepts 8 hours up to just under 10 hours and also needs
 * ContainsRequiredSleeperBerth. The combination check accepts 2 hours up to just under 10 hours.
 */
using System;
using System.Collections.Generic;

namespace MelreNex.US.Logbook
{
    public class LastConsecutiveRestDurationResult
    {
        public LastConsecutiveRestDurationResult()
        {
            Entries = new List<LogbookEntry>();
            // Both constructors default IsSleeperOnly to true. Duration stays 0, so both checks
            // are false until Duration is set.
            IsSleeperOnly = true;
        }

        public LastConsecutiveRestDurationResult(IList<LogbookEntry> entries, DateTime? endDateTime)
        {
            Entries = entries;
            EndTime = endDateTime;
            IsSleeperOnly = true;                        
        }

        public IList<LogbookEntry> Entries { get; set; }

        public double Duration { get; set; }

		public bool IsSleeperOnly { get; set; }

        /// <summary>
        /// This is true only when Duration is in the sleeper window and
        /// ContainsRequiredSleeperBerth has been set.
        /// </summary>
        public bool IsRequiredSleeperBerth { get { return VerifyRestEquivalenceDurationSleeper(Duration) && ContainsRequiredSleeperBerth; }}

        public bool IsCombinationRestMet { get { return VerifyRestEquivalenceDurationCombination(Duration); } }

		public DateTime? EndTime { get; set; }

		public DateTime? StartTime { get; set; }

		public bool IsInsideEquivalenceWindow { get; set; }

		public DateTime? RequiredSleeperEndTime { get; set; } 

		public bool HasMetEquivalence { get; set; }

		public double RestDurationAfterRequiredSleeper { get; set; }

		public double RestDurationBeforeRequiredSleeper { get; set; }

		public double RestDurationAfterTaggedEquivalenceEntry { get; set; }

		public bool ContainsRequiredSleeperBerth { get; set; }

		public double ContinuousSleeperDuration { get; set; }

		public LogbookEntry EndtimeEntryModel { get; set; }

		public LogbookEntry SleeperEndtimeEntryModel { get; set; }

	    private bool VerifyRestEquivalenceDurationSleeper(double restPeriod)
	    {
	        var safeMin = (8.0 * 60 * 60);
	        // The upper bound is 35999 seconds inclusive, so exactly 10 hours (36000) fails. For
	        // example, 28800 passes and 28799 fails.
	        var safeMax = (10.0 * 60 * 60) - 1;

	        if (restPeriod >= safeMin && restPeriod <= safeMax)
	            return true;

	        return false;
	    }

        private bool VerifyRestEquivalenceDurationCombination(double restPeriod)
        {
            // Same upper bound as the sleeper check, but the lower bound is 7200 seconds, so 7199
            // fails.
            var safeMin = (2.0 * 60 * 60);
            var safeMax = (10.0 * 60 * 60) - 1;

            if (restPeriod >= safeMin && restPeriod <= safeMax)
                return true;

            return false;
        }
    }
}
