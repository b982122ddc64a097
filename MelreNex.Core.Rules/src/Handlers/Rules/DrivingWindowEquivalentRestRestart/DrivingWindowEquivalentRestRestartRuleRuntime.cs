/*
 * Tracks whether split rest equals a full restart by pairing two kinds of rest period. Set 1
 * counts sleeper berth time against an 8h minimum by default. Set 2 counts off duty or sleeper
 * berth time against a 2h minimum. Each set holds two counters, so a new period can start while a
 * finished one is kept. `Increment` and `CheckShouldStopCurrentCounter` drive the counters from
 * logbook entries. `CheckWhetherToKeepCounter` discards unfinished stopped periods.
 * `UpdateMainCounter` pairs a finished counter in one set with a non-overlapping counter in the
 * other, and points the exposed main counter at the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Counters;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    public class DrivingWindowEquivalentRestRestartRuleRuntime : RuleRuntime, IDrivingWindowEquivalentRestRestartRuleRuntime
    {
        public override RuleCanonicalName RuleCanonicalName => RuleCanonicalNameRegistry.DrivingWindowEquivalentRestRestart;

        public override UInt16 Priority => 7;
        public override RuleTypeEnum RuleType => RuleTypeEnum.RestRestart;

        /// <summary>
        /// These initial values are overwritten by `SetupDefaults` in both constructors.
        /// </summary>
        public TimeSpan Limit { get; private set; } = TimeSpan.FromHours(10);
        
        /// <summary>
        /// Each Min becomes the counter limit and each Max the auto-reset maximum of its set's
        /// counters. With defaults, set 1 counters have an 8h limit and a 10h maximum.
        /// </summary>
        public TimeSpan RestartPeriod1Min { get; private set; } = TimeSpan.FromHours(8);
        public TimeSpan RestartPeriod1Max { get; private set; } = TimeSpan.FromHours(10);
        public HashSet<LogbookEntryEventType> RestartPeriod1ApplicableStates { get; private set; }

        
        public TimeSpan RestartPeriod2Min { get; private set; } = TimeSpan.FromHours(2);
        public TimeSpan RestartPeriod2Max { get; private set; } = TimeSpan.FromHours(10);
        public HashSet<LogbookEntryEventType> RestartPeriod2ApplicableStates { get; private set; }

        /// <summary>
        /// Exposed as `Counter`. Its inner counter is swapped by `UpdateMainCounter` rather than
        /// incremented directly.
        /// </summary>
        internal IDrivingWindowEquivalentRestCounter _mainCounter;
        public override IReadOnlyCounter Counter => _mainCounter;

        internal IDrivingWindowEquivalentRestInternalCounterSet _counterSet1;
        internal IDrivingWindowEquivalentRestInternalCounterSet _counterSet2;
        /// <summary>
        /// A new array is built on each access. Its order puts set 1 first, so set 1 is checked
        /// first when choosing an anchor.
        /// </summary>
        private IEnumerable<IDrivingWindowEquivalentRestInternalCounterSet> AllCounterSets => new[] {_counterSet1, _counterSet2};
        private IEnumerable<IWriteableCounter> AllCounters => AllCounterSets.SelectMany(c => c.Counters);
        
        /// <summary>
        /// Creates two sets of two counters and an empty main wrapper. `SetupCounters` must run
        /// after the sets exist, because it writes their limits and allowed types.
        /// </summary>
        public DrivingWindowEquivalentRestRestartRuleRuntime()
        {
            SetupDefaults();
            if (_counterSet1 == null)
            {
                _counterSet1 = new DrivingWindowEquivalentRestInternalCounterSet
                {
                    Counters = new List<IWriteableCounter> { new Counter(), new Counter() }
                };
            }
            if (_counterSet2 == null)
            {
                _counterSet2 = new DrivingWindowEquivalentRestInternalCounterSet
                {
                    Counters = new List<IWriteableCounter> { new Counter(), new Counter() }
                };
            }

            if (_mainCounter == null)
            {
                _mainCounter = new DrivingWindowEquivalentRestCounter();
            }
            SetupCounters();
        }

        /// <summary>
        /// The supplied sets must be non-null. `SetupCounters` overwrites their limits and allowed
        /// types with the defaults.
        /// </summary>
        public DrivingWindowEquivalentRestRestartRuleRuntime(IDrivingWindowEquivalentRestInternalCounterSet counterSet1, IDrivingWindowEquivalentRestInternalCounterSet counterSet2, IDrivingWindowEquivalentRestCounter mainCounter)
        {
            SetupDefaults();
            _counterSet1 = counterSet1;
            _counterSet2 = counterSet2;
            _mainCounter = mainCounter;
            SetupCounters();
        }

        /// <summary>
        /// Only set 1 excludes off duty, so an off duty entry feeds set 2 alone.
        /// </summary>
        private void SetupDefaults()
        {
            Limit = TimeSpan.FromHours(10);
            
            RestartPeriod1Min = TimeSpan.FromHours(8);
            RestartPeriod1Max = TimeSpan.FromHours(10);
            RestartPeriod1ApplicableStates = new HashSet<LogbookEntryEventType> { LogbookEntryEventType.SleeperBerth, };
            
            RestartPeriod2Min = TimeSpan.FromHours(2);
            RestartPeriod2Max = TimeSpan.FromHours(10);
            RestartPeriod2ApplicableStates = new HashSet<LogbookEntryEventType> { LogbookEntryEventType.OffDuty, LogbookEntryEventType.SleeperBerth, };
        }

        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);
            
            // A missing Limit falls back to the 10 hour default. Any other missing parameter falls
            // back to TimeSpan.Zero and not to the default set above. A missing RestartPeriod1Min,
            // for example, gives a zero minimum.
            Limit = _ruleSetParameterReader.GetParameterValueIfExists("Limit", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.FromHours(10));

            RestartPeriod1Min = _ruleSetParameterReader.GetParameterValueIfExists("RestartPeriod1Min", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.Zero);
            RestartPeriod1Max = _ruleSetParameterReader.GetParameterValueIfExists("RestartPeriod1Max", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.Zero);

            var period1ApplicableStates = _ruleSetParameterReader.GetParameterValueIfExists("RestartPeriod1ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            RestartPeriod1ApplicableStates = new HashSet<LogbookEntryEventType>(period1ApplicableStates.SplitLogbookEntryEventTypes());

            RestartPeriod2Min = _ruleSetParameterReader.GetParameterValueIfExists("RestartPeriod2Min", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.Zero);
            RestartPeriod2Max = _ruleSetParameterReader.GetParameterValueIfExists("RestartPeriod2Max", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.Zero);

            var period2ApplicableStates = _ruleSetParameterReader.GetParameterValueIfExists("RestartPeriod2ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            RestartPeriod2ApplicableStates = new HashSet<LogbookEntryEventType>(period2ApplicableStates.SplitLogbookEntryEventTypes());

            // Pushes the newly read limits and states onto the existing counters without resetting
            // them.
            SetupCounters();
        }

        private void SetupCounters()
        {
            // The allowance is passed as zero for every counter.
            _counterSet1.AllowedEntryEventTypes = RestartPeriod1ApplicableStates.ToArray();
            _counterSet1.Counters.ApplyToAll(c =>
            {
                c.UpdateCounterLimits(RestartPeriod1Min, TimeSpan.Zero, RestartPeriod1Max);
            });
            
            _counterSet2.AllowedEntryEventTypes = RestartPeriod2ApplicableStates.ToArray();
            _counterSet2.Counters.ApplyToAll(c =>
            {
                c.UpdateCounterLimits(RestartPeriod2Min, TimeSpan.Zero, RestartPeriod2Max);
            });
        }

        /// <summary>
        /// Resets the four set counters only. `_mainCounter` may still wrap one of them, or a copy
        /// made earlier.
        /// </summary>
        public void Reset()
        {
            AllCounters.ApplyToAll(c => c.Reset());
        }

        /// <summary>
        /// `DependentRuleRuntimeWindowId` is set in `Increment` whenever a counter starts. A
        /// different driving window id clears every set counter, discarding rest recorded under the
        /// earlier window.
        /// </summary>
        public void ResetIfDrivingWindowChanged(IDrivingWindowLimitRuleRuntime drivingWindowLimitRuleRuntime)
        {
            if (DependentRuleRuntimeWindowId != drivingWindowLimitRuleRuntime.WindowId)
            {
                AllCounters.ApplyToAll(c => c.Reset());
            }
        }

        /// <summary>
        /// A sleeper berth entry feeds both sets under the defaults, while off duty feeds only set
        /// 2. Each eligible set adds to its running counter, or else to the idle counter chosen and
        /// reset by `GetNewCounterToUse`. A counter that reports it started records the current
        /// driving window id.
        /// </summary>
        public void Increment(LogbookEntryEvent latestEntry, DateTime endTimeForRequest, Guid drivingWindowId)
        {
            foreach (var set in AllCounterSets.Where(g => g.IsEntryEligible(latestEntry)))
            {
                if ((set.StartedCounter ?? set.GetNewCounterToUse()).Increment(latestEntry, endTimeForRequest).DidStart)
                {
                    DependentRuleRuntimeWindowId = drivingWindowId;
                }
            }
        }

        /// <summary>
        /// Stops, at the entry's timestamp, the running counter of each set that does not accept
        /// the entry's type. Example: an off duty entry stops set 1's sleeper counter while set 2
        /// keeps counting.
        /// </summary>
        public void CheckShouldStopCurrentCounter(LogbookEntryEvent latestEntry)
        {
            foreach (var set in AllCounterSets)
            {
                if (!set.IsEntryEligible(latestEntry))
                {
                    // Counter should have stopped. Was not one of the applicable
                    set.StartedCounter?.Stop(latestEntry.EventTimeStamp);
                }
            }
        }

        /// <summary>
        /// You can't just check the counters to see if they have reached zero or not, because they reset themselves.
        /// We have to work out when the first-counter-to-reach-zero "reset", and then take the second counter.
        /// </summary>
        public void CheckWhetherToKeepCounter()
        {
            AllCounters.ApplyToAll(CheckWhetherToKeepCounter);
        }

        /// <summary>
        /// A stopped counter that had not reached its limit is reset, so only running or completed
        /// periods survive. Example: with an 8h limit, a stop after 6h clears the counter, while a
        /// stop after 8h keeps it.
        /// </summary>
        private void CheckWhetherToKeepCounter(IWriteableCounter counter)
        {
            if (!counter.IsStarted && !counter.TimeRemaining.IsZero())
            {
                counter.Reset();
            }
        }

        /// <summary>
        /// The anchor set is the first set, in set 1 then set 2 order, that holds a completed
        /// counter. The first completed anchor counter with a partner in the other set is paired.
        /// When nothing pairs, the returned object has null counters and both of its flags are
        /// false.
        /// </summary>
        public virtual IEquivalenceMatchingCounters DetermineEquivalenceMatchingCounters()
        {
            var retVal = new EquivalenceMatchingCounters();

            var anchorCounterSet = AllCounterSets.FirstOrDefault(cs => cs.HasCounterThatHasReachedZero);
            if (anchorCounterSet != null)
            {
                var otherSet = anchorCounterSet == _counterSet1 ? _counterSet2 : _counterSet1;

                foreach (var counter in anchorCounterSet.CountersThatHaveReachedZero)
                {
                    var counterWeAreLookingFor = GetMatchingOtherCounter(otherSet, counter);
                    if (counterWeAreLookingFor != null)
                    {
                        retVal.UpdateCounters(counter, counterWeAreLookingFor);
                        break; // found a match so break out
                    }
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Candidates must have used some time. The first one that `OverlapsWith` reports as not
        /// overlapping the anchor is returned, so two readings of the same rest are not paired.
        /// </summary>
        internal virtual IWriteableCounter GetMatchingOtherCounter(IDrivingWindowEquivalentRestInternalCounterSet otherSet, IWriteableCounter anchorCounter)
        {
            var otherCounters = otherSet.Counters.Where(c => !c.TimeUsed.IsZero());
            return otherCounters.FirstOrDefault(c => !c.OverlapsWith(anchorCounter));
        }

        /// <summary>
        /// A met pair and an approaching pair both expose the later counter directly, so the main
        /// counter keeps moving as that set counter is incremented. With no pair, the main counter
        /// shows a reset copy of the counter with the smallest limit, which under the defaults is a
        /// 2h set 2 counter.
        /// </summary>
        public void UpdateMainCounter()
        {
            var equivalentCounters = DetermineEquivalenceMatchingCounters();
            if (equivalentCounters.HasEquivalenceBeenMet)
            {
                var foundCounter = equivalentCounters.LatestCounter;
                _mainCounter.ApplyInternalCounter(foundCounter);
                return;
            }
            
            if (equivalentCounters.IsEquivalenceApproachingBeingMet)
            {
                var foundCounter = equivalentCounters.LatestCounter;
                _mainCounter.ApplyInternalCounter(foundCounter);
                return;
            }
            
            // `First` throws if the sets hold no counters, so at least one counter must exist.
            var counterWithBestCounterLimit = AllCounters.OrderBy(c => c.CounterLimit).First();
            // The copy is reset rather than the set counter itself, so the live counter keeps its
            // recorded time.
            counterWithBestCounterLimit = counterWithBestCounterLimit.DeepCopy() as IWriteableCounter;
            counterWithBestCounterLimit.Reset();
            _mainCounter.ApplyInternalCounter(counterWithBestCounterLimit);
        }

        /// <summary>
        /// Replaces the three shared references with deep copies. The copied main counter no longer
        /// shares an instance with the copied set counters, even when the original main counter
        /// wrapped one of them.
        /// </summary>
        public override IRuleRuntime DeepCopy()
        {
            var retVal = base.DeepCopy() as DrivingWindowEquivalentRestRestartRuleRuntime;

            if (_mainCounter != null)
                retVal._mainCounter = _mainCounter.DeepCopy() as IDrivingWindowEquivalentRestCounter;

            if (_counterSet1 != null)
                retVal._counterSet1 = _counterSet1.DeepCopy();

            if (_counterSet2 != null)
                retVal._counterSet2 = _counterSet2.DeepCopy();

            return retVal;
        }
    }
}
