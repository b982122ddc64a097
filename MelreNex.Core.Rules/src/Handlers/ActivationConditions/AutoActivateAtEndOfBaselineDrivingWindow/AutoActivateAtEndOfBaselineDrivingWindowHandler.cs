/*
 * Turns the rule set on automatically once the baseline driving window has run out, and warns when
 * that point is near. Each run first clears this rule's earlier notifications. If the shared
 * driving-window counter has no time left, both of its timestamps are set and the current logbook
 * event is a Drive entry, it records an Apply system event for the rule set and signals
 * reprocessing from the window start. If it did not activate and under 30 minutes remain in the
 * window, it posts an approaching-auto-activate notification. All counter state comes from the
 * driving-window runtime shared through request.State.Runtime.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.AutoActivateAtEndOfBaselineDrivingWindow
{
    public class AutoActivateAtEndOfBaselineDrivingWindowHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.AutoActivateAtEndOfBaselineDrivingWindow; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.RuleSetCondition; }
        }

        /// <summary>
        /// One shared id source, used to give each system event this handler adds its own id.
        /// </summary>
        readonly IUniqueIdCreator _uniqueIdCreator = UniqueIdCreator.Instance; 

        /// <summary>
        /// The handler runs on every request, so all filtering happens inside Execute.
        /// </summary>
        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var result = RuleHandlerResult.Create(this);
            var drivingWindowLimitRuleRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;
            var autoActivated = false;

            // The notification is rebuilt on each pass, so clearing it first removes an old
            // warning once the window no longer qualifies.
            request.AccumulatedOutput.RuleNotifications.RemoveByRule(request.RuleRuntime.RuleSetCanonicalName, request.RuleRuntime.RuleCanonicalName);
            
            if (drivingWindowLimitRuleRuntime.Counter.TimeRemaining.IsZero() )
            {
                // The cast to LogbookEntryEvent is reached only after EventType is confirmed as
                // Entry, because && stops at the first false operand.
                if (drivingWindowLimitRuleRuntime.Counter.WhenTimeRemainingHitZero.HasValue &&
                    drivingWindowLimitRuleRuntime.Counter.WhenStarted.HasValue && 
                    request.LogbookEvent != null &&
                    request.LogbookEvent.EventType == LogbookEventTypeEnum.Entry && 
                    ((LogbookEntryEvent) request.LogbookEvent).EntryEventType == LogbookEntryEventType.Drive)
                {
                    // The event is stamped with the moment the counter reached zero, not the
                    // request time. For example, a drive entry 20 minutes after the window ran out
                    // still applies the rule set from the zero point.
                    request.State.SystemEvents.Add(new RuleExecutorRuleSetSystemEvent()
                    {
                        EventTimeStamp = drivingWindowLimitRuleRuntime.Counter.WhenTimeRemainingHitZero.Value,
                        CreatedTimeStamp = drivingWindowLimitRuleRuntime.Counter.WhenTimeRemainingHitZero.Value,
                        RuleSetEventType = LogbookRuleSetSystemEventTypeEnum.Apply,
                        RuleSetCanonicalName = request.RuleRuntime.RuleSetCanonicalName,
                        Id = _uniqueIdCreator.NewUniqueId()
                    });
                    // Both flags are set together: the executor must replay from the
                    // driving-window start and must also pick up the new system event.
                    result.Signal = new ResultSignal
                    {
                        SignalType =
                            SignalTypeEnum.ReprocessFromStartOfDrivingWindow | SignalTypeEnum.SystemEventAdded
                    };
                    // Suppresses the approaching notification below for a run that has just
                    // activated the rule set.
                    autoActivated = true;
                } 
            } 

            // The comparison is strict. With 25 minutes left a notification is posted, with
            // exactly 30 it is not. A zero counter without a qualifying Drive entry also falls
            // here, since zero is under 30.
            if (!autoActivated && drivingWindowLimitRuleRuntime.Counter.TimeRemaining < TimeSpan.FromMinutes(30))
            {
                request.AccumulatedOutput.RuleNotifications.AddOrReplace(new RuleNotification(
                    RuleNotificationTypeEnum.ApproachingRuleSetAutoActivate, 
                    request.RuleRuntime.RuleCanonicalName,
                    request.RuleRuntime.RuleSetCanonicalName,
                    request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId,
                    request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId,
                    TimeSpan.Zero, 
                    ""));
            }
            

            return result;
        }
    }
}
