/*
 * Turns the logbook's latest counter update into infographic tiles on a popup view.
 * MapCountersToInfographics handles one case itself: when the rolling list holds at most one
 * duty-status entry, it shows only the ready-for-new-period tile. Otherwise it builds a fresh
 * drive, work or non-work subclass, chosen by the new event type, and asks it for its list through
 * IGetDynamicMessageMapper. Each subclass first calls the base GetDynamicMessage to store the
 * counters in _currentCounters, which every helper here reads. It then appends tiles to
 * _infographicsToSetup with the shared helpers, tops the list up with AddFillerInfographics and
 * returns it. UpdateInfographics turns each entry into visibility flags and values on the view.
 */
using MelreNex.US.Logbook;
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Utils;

namespace MelreNex.Core.US
{
    /// <summary>
    /// Base class that holds the rule predicates, the shared state and the tile helpers; its
    /// subclasses hide GetDynamicMessage with their own version.
    /// </summary>
    public class InfographicsMapper
    {

        /// <summary>
        /// Shared by the named-rule predicates below; only notifications of the RuleSatisfied type
        /// count, whatever rule they name.
        /// </summary>
        private static readonly Func<RuleNotification, bool> IsRuleSatisfied = a => a.Type == RuleNotificationTypeEnum.RuleSatisfied;
        protected static readonly Func<RuleNotification, bool> IsEquivalenceSatisfied =
            a => a.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowEquivalentRestRestart && IsRuleSatisfied(a);   
        
        protected static readonly Func<RuleNotification, bool> IsDutyPeriodRestSatisfied =
            a => a.RuleCanonicalName == RuleCanonicalNameRegistry.DutyPeriodLimit && IsRuleSatisfied(a);

        protected static readonly Func<RuleNotification, bool> IsDrivingRestSatisfied =
            a => a.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowConsecutiveRestRestart && IsRuleSatisfied(a);

        /// <summary>
        /// Any one of these three rules being satisfied counts as daily rest. The equivalent rest
        /// restart rule also drives IsEquivalenceSatisfied.
        /// </summary>
        protected static readonly Func<RuleNotification, bool> IsDailyRestSatisfied =
            a => (a.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowLimit ||
                  a.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingLimit ||
                  a.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowEquivalentRestRestart) &&
                 IsRuleSatisfied(a);

        /// <summary>
        /// Source of CurrentRule, whose thresholds are compared with counter TotalSeconds and so
        /// are treated as seconds.
        /// </summary>
        protected readonly ILogbookRuleManager _ruleManager;
        /// <summary>
        /// Read only for its RollingList, and handed on to each subclass mapper.
        /// </summary>
        private readonly ILogbookEntryManager _entryManager;

        /// <summary>
        /// Holds tiles in the order they were added. Each subclass mapper is created per call, so
        /// its list starts empty. Several tiles of one type can appear, and each still counts
        /// towards the filler limits.
        /// </summary>
        protected readonly IList<LogbookInfographicModel> _infographicsToSetup = new List<LogbookInfographicModel>();
        /// <summary>
        /// Null until GetDynamicMessage runs; every counter helper below reads it, so it must be
        /// set first.
        /// </summary>
        protected ICountersHaveBeenUpdatedMessage _currentCounters;

        public InfographicsMapper(ILogbookRuleManager ruleManager, ILogbookEntryManager entryManager)
        {
            _ruleManager = ruleManager;
            _entryManager = entryManager;
        }

        /// <summary>
        /// Drive and Work get their own mappers; every other event type falls to the non-work
        /// mapper. A new instance is made on each call.
        /// </summary>
        IGetDynamicMessageMapper GetMapperForToEvent(LogbookEventType toEvent)
        {
            if (toEvent == LogbookEventType.Drive)
            {
                return new InfographicsMapperDrive(_ruleManager, _entryManager);
            }
            if (toEvent == LogbookEventType.Work)
            {
                return new InfographicsMapperWork(_ruleManager, _entryManager);
            }

            return new InfographicsMapperNonWork(_ruleManager, _entryManager);
        }

        /// <summary>
        /// Only stores the counters for the helpers; the subclasses discard the empty list it
        /// returns and return _infographicsToSetup instead.
        /// </summary>
        protected IList<LogbookInfographicModel> GetDynamicMessage(LogbookEventType fromEventType, ICountersHaveBeenUpdatedMessage counters)
        {
            _currentCounters = counters;
            return new List<LogbookInfographicModel>();
        }

        public void MapCountersToInfographics(LogbookEventType toEvent, LogbookEventType fromEventType, ICountersHaveBeenUpdatedMessage counters, IInfographicTiles popupViewModel)
        {
            // With zero or one duty-status entry in the rolling list no counters are mapped; only
            // the ready-for-new-period tile is shown, taken from this instance's own list.
            if (_entryManager.RollingList.Count(a=>a.EventType.IsDutyStatus()) <=1 )
            {
                AddCounterToInfographics(LogbookInfographicEnum.ReadyForNewPeriod);
                UpdateInfographics(_infographicsToSetup, popupViewModel);
                return;
            }
            
            var mapper = GetMapperForToEvent(toEvent);
            // The call goes through the interface, so it reaches the subclass's own
            // GetDynamicMessage rather than the base one it hides.
            var dynamicMessages = mapper.GetDynamicMessage(fromEventType, counters);
            UpdateInfographics(dynamicMessages, popupViewModel);
        }

        /// <summary>
        /// Compares by TotalSeconds and returns b on a tie.
        /// </summary>
        static protected TimeSpan Max(TimeSpan a, TimeSpan b)
        {
            return a.TotalSeconds > b.TotalSeconds ? a : b;
        }
        /// <summary>
        /// Returns whichever argument Max did not pick. For 2 h and 3 h, Max gives 3 h, which is
        /// not a, so a (2 h) is returned.
        /// </summary>
        static protected TimeSpan Min(TimeSpan a, TimeSpan b)
        {
            return Max(a, b) == a ? b : a;
        }
        /// <summary>
        /// True when at least one notification matches; an empty sequence gives false.
        /// </summary>
        static protected bool NotificationsContainPredicate(IEnumerable<RuleNotification> notifications, Func<RuleNotification, bool> predicate) => notifications.Where(predicate).ToList().Count >= 1;
        static protected bool IsSleeperOrOffDuty(LogbookEventType eventType) => eventType.IsRest() || eventType == LogbookEventType.OffDuty;
        
        /// <summary>
        /// True if either the driving window or the driving time has nothing left, as judged by
        /// IsEmpty; the other two driving counters are not checked here.
        /// </summary>
        protected bool DrivingWindowOrDrivingTimeIsEmpty() => _currentCounters.DrivingWindow.TimeRemaining.IsEmpty() || _currentCounters.DrivingTime.TimeRemaining.IsEmpty();
        
        protected void ShowDriveTimeRemainingAndTimeOnDuty()
        {
            AddCounterToInfographics(LogbookInfographicEnum.DriveWindowRemaining, _currentCounters.DrivingWindow.TimeRemaining.ToHoursMinutes());
            AddDriveTimeRemaining();
        }

        /// <summary>
        /// A driving window or driving time at or below zero counts as excessive, and so does
        /// insufficient rest even while both still have time left.
        /// </summary>
        protected bool IsExcessiveDriving()
        => (_currentCounters.DrivingWindow.TimeRemaining <= TimeSpan.Zero ||
            _currentCounters.DrivingTime.TimeRemaining <= TimeSpan.Zero) || IsInsufficientRest();
        
        /// <summary>
        /// Both parts must hold: the time since the last valid rest has reached
        /// DurationBeforeMinBreak, and the current rest is still shorter than MinBreak. For
        /// example, 8 h 5 min since the last valid rest against an 8 h limit, with 10 min rested
        /// against a 30 min break, gives true; 30 min rested gives false.
        /// </summary>
        protected bool IsInsufficientRest() => HasExceededTimeForRequiredRest() && IsInsufficientRestForMinBreak();
        /// <summary>
        /// Uses &gt;=, so reaching the limit exactly already counts as exceeded.
        /// </summary>
        bool HasExceededTimeForRequiredRest() => 
            _currentCounters.DurationAfterLastValidRest.TimeUsed.TotalSeconds >= _ruleManager.CurrentRule.DurationBeforeMinBreak;
        /// <summary>
        /// Strictly less: a rest exactly as long as MinBreak is sufficient.
        /// </summary>
        bool IsInsufficientRestForMinBreak() => _currentCounters.RestDuration.TimeUsed.TotalSeconds <  _ruleManager.CurrentRule.MinBreak;

        /// <summary>
        /// Adds how long the driver has rested and a restart label built from MinBreakAfterPeriod,
        /// shown through ToHours with an hr suffix.
        /// </summary>
        protected void HandleDutyPeriodReset()
        {
            AddCounterToInfographics(LogbookInfographicEnum.RestedFor,_currentCounters.RestDuration.TimeUsed.ToHoursMinutes());
            AddCounterToInfographics(LogbookInfographicEnum.Restart,$"{TimeSpan.FromSeconds(_ruleManager.CurrentRule.MinBreakAfterPeriod).ToHours()} hr");
        }
        
        /// <summary>
        /// Same pattern as HandleDutyPeriodReset, but uses MinBreakAfterDay and the rest-satisfied
        /// tile.
        /// </summary>
        protected void AddRestedForAndRestSatisfied()
        {
            AddCounterToInfographics(LogbookInfographicEnum.RestedFor,_currentCounters.RestDuration.TimeUsed.ToHoursMinutes());
            AddCounterToInfographics(LogbookInfographicEnum.RestSatisfied,$"{TimeSpan.FromSeconds(_ruleManager.CurrentRule.MinBreakAfterDay).ToHours()} hr");
        }
        
        /// <summary>
        /// Called only from HandleEquivalenceSatisfied, once the equivalent rest restart rule is
        /// satisfied.
        /// </summary>
        void AddRestedForAndSleeper()
        {
            AddCounterToInfographics(LogbookInfographicEnum.RestedFor,_currentCounters.RestDuration.TimeUsed.ToHoursMinutes());
            AddCounterToInfographics(LogbookInfographicEnum.SplitSleeper);
        }
        /// <summary>
        /// Shows the smallest remaining time among the four driving counters, so the tightest limit
        /// wins. For a window of 3 h, driving of 2 h, without-rest of 1 h 30 min and duty period of
        /// 4 h, it shows 1 h 30 min.
        /// </summary>
        protected void AddDriveTimeRemaining()
        {
            var counter = CreateDrivingCounters().OrderBy(a => a.TimeRemaining.TotalSeconds).FirstOrDefault();
            if (counter != null) AddCounterToInfographics(LogbookInfographicEnum.DriveTimeRemaining, counter.TimeRemaining.ToHoursMinutes());
        }
        
        /// <summary>
        /// Value stays null for tiles that only toggle visibility. DriveTimeRemaining, RestedFor
        /// and DriveWindowRemaining need a value, because UpdateInfographics calls Replace on it.
        /// </summary>
        protected void AddCounterToInfographics(LogbookInfographicEnum infographic, string timeRemaining = null)
        {
            _infographicsToSetup.Add(new LogbookInfographicModel { Type = infographic, Value = timeRemaining });
        }
        
        /// <summary>
        /// Always adds a rested-for tile. If the equivalent rest restart is satisfied, a second
        /// rested-for, a split-sleeper and a reset-driving-limit tile follow. Drive time remaining
        /// is added only when all four driving counters still have time left.
        /// </summary>
        protected void GetDynamicRestOffMessageForWorkingState()
        {
            AddCounterToInfographics(LogbookInfographicEnum.RestedFor,_currentCounters.RestDuration.TimeUsed.ToHoursMinutes());
            HandleEquivalenceSatisfied(() => AddCounterToInfographics(LogbookInfographicEnum.ResetDrivingLimit));
            
            if (DrivingWindowAndDrivingDurationIsNotEmpty())
            {
                AddDriveTimeRemaining();
            }
        }
        /// <summary>
        /// Does nothing unless an equivalent rest restart notification is satisfied; the optional
        /// action runs after the sleeper tiles, so its tile comes last.
        /// </summary>
        protected void HandleEquivalenceSatisfied(Action resetDrivingLimit = null)
        { 
            if(!NotificationsContainPredicate(_currentCounters.Notifications, IsEquivalenceSatisfied)) return;
            
            AddRestedForAndSleeper();
            resetDrivingLimit?.Invoke();
        }
        /// <summary>
        /// Unlike the daily version, the label uses MinBreak in minutes with a min suffix.
        /// </summary>
        protected void HandleDrivingRestSatisfied()
        {
            AddCounterToInfographics(LogbookInfographicEnum.RestedFor, _currentCounters.RestDuration.TimeUsed.ToHoursMinutes());
            AddCounterToInfographics(LogbookInfographicEnum.RestSatisfied, $"{TimeSpan.FromSeconds(_ruleManager.CurrentRule.MinBreak).ToMinutes()} min");
        }
        /// <summary>
        /// Stricter than DrivingWindowOrDrivingTimeIsEmpty: all four driving counters, not just
        /// two, must have more than zero seconds left.
        /// </summary>
        bool DrivingWindowAndDrivingDurationIsNotEmpty()
        {
            var counters = CreateDrivingCounters();

            return counters.All(a => a.TimeRemaining.TotalSeconds > 0);
        }
        /// <summary>
        /// Builds a new list on each call, so the values reflect _currentCounters at that moment.
        /// </summary>
        IEnumerable<LogbookCounter> CreateDrivingCounters()
        {
            return new List<LogbookCounter>
            {
                _currentCounters.DrivingWindow,
                _currentCounters.DrivingTime,
                _currentCounters.DrivingWithoutRestWindowCounterKey,
                _currentCounters.DutyPeriodDurationLeft
            };
        }
        /// <summary>
        /// Tops the list up with at most two generic tiles. With fewer than four tiles and a
        /// satisfied duty period limit, it adds only the suggested end time. Otherwise, fewer than
        /// three gets duty remaining and suggested end time, and exactly three gets duty remaining.
        /// So two tiles without that notification become four, and four or more are left alone.
        /// </summary>
        protected void AddFillerInfographics()
        {
            if (_infographicsToSetup.Count < 4 && NotificationsContainPredicate(_currentCounters.Notifications, IsDutyPeriodRestSatisfied))
            {
                AddCounterToInfographics(LogbookInfographicEnum.SuggestedEndTime);
            }
            else if (_infographicsToSetup.Count < 3)
            {
                AddCounterToInfographics(LogbookInfographicEnum.DutyRemaining);
                AddCounterToInfographics(LogbookInfographicEnum.SuggestedEndTime);
            }
            else if (_infographicsToSetup.Count < 4)
            {
                AddCounterToInfographics(LogbookInfographicEnum.DutyRemaining);
            }
        }
        
        /// <summary>
        /// Only ever sets flags to true and never hides a tile; types without a case are ignored.
        /// For the three time values, the letters h and m are removed from the formatted text
        /// before it reaches the view.
        /// </summary>
        protected void UpdateInfographics(IList<LogbookInfographicModel> infographics, IInfographicTiles popupView)
        {

            foreach(var infographic in infographics)
            {
                switch (infographic.Type)
                {
                    case LogbookInfographicEnum.DriveTimeRemaining:
                        popupView.InfographicDriveTimeRemainingValue = infographic.Value.Replace("h", "").Replace("m", "");
                        popupView.ShowInfographicDriveTimeRemaining = true;
                        break;
                    case LogbookInfographicEnum.DriveWarning:
                        popupView.ShowInfographicDriveWarning = true;
                        break;
                    case LogbookInfographicEnum.ReadyForNewPeriod:
                        popupView.ShowInfographicReadyForNewPeriod = true;
                        break;
                    case LogbookInfographicEnum.ResetDrivingLimit:
                        popupView.ShowInfographicResetDrivingLimit = true;
                        break;
                    case LogbookInfographicEnum.Restart:
                        popupView.InfographicRestartLabel = infographic.Value;
                        popupView.ShowInfographicRestart = true;
                        break;
                    case LogbookInfographicEnum.RestedFor:
                        popupView.InfographicRestedForValue = infographic.Value.Replace("h", "").Replace("m", "");
                        popupView.ShowInfographicRestedFor = true;
                        break;
                    case LogbookInfographicEnum.RestRecommended:
                        popupView.InfographicRestRecommendedValue = infographic.Value;
                        popupView.ShowInfographicRestRecommended = true;
                        break;
                    case LogbookInfographicEnum.RestSatisfied:
                        popupView.InfographicRestSatisfiedLabel = infographic.Value;
                        popupView.ShowInfographicRestSatisfied = true;
                        break;
                    case LogbookInfographicEnum.SplitSleeper:
                        popupView.ShowInfographicSplitSleeper = true;
                        break;
                    case LogbookInfographicEnum.DriveWindowRemaining:
                        popupView.InfographicTimeOnDutyValue = infographic.Value.Replace("h", "").Replace("m", "");
                        popupView.ShowInfographicTimeOnDuty = true;
                        break;
                    case LogbookInfographicEnum.SuggestedEndTime:
                        popupView.ShowInfographicSuggestedEndTime = true;
                        break;
                    case LogbookInfographicEnum.DutyRemaining:
                        popupView.ShowInfographicDutyRemaining = true;
                        break;
                }
            }

        }
    }
}
