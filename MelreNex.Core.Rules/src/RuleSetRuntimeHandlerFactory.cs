using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules
{
    /// <summary>
    /// Creates in order rule handler entities
    /// From a given rule set runtime instance
    /// </summary>
    public class RuleSetRuntimeHandlerFactory : IRuleSetRuntimeHandlerFactory
    {
        /// <summary>
        /// This collection is lazy as in, if we need it (i.e. GetOrderedRuleHandlers)
        /// we'll create it
        /// </summary>
        private static readonly Lazy<List<IRuleHandler>> _allHandlers = new Lazy<List<IRuleHandler>>(LoadHandlers);

        /// <summary>
        /// USed internally for ordering
        /// </summary>
        internal class HandlerOrderingSpec
        {
            /// <summary>
            /// Sort keys: group first, then priority, then a tie-break inside group 1.
            /// </summary>
            public ushort Group1Ordering { get; set; }
            public ushort Group2Ordering { get; set; }
            public ushort Group3Ordering { get; set; }
            public IRuleHandler Handler { get; set; }
            public IRuleRuntime Runtime { get; set; }
        }

        /// <summary>
        /// Return all handlers in execution order
        /// which is
        /// a) All counter handlers (with Mode Activated) (plus restarts), by priority
        /// b) All Violation handlers (with Mode Activated) by priority
        /// c) All notification by priority but last
        /// </summary>
        /// <param name="ruleRuntimes">Collection of rule runtimes</param>
        /// <returns>Ordered rule execution functions</returns>
        public List<RuleRuntimeHandler> GetOrderedRuleHandlers(RuleRuntimes ruleRuntimes)
        {
            // Handlers are singletons shared across calls and threads. The same instance serves
            // every runtime with that canonical name.
            return GetOrderedHandlers(GetHandlerOrderingSpecs(ruleRuntimes, _allHandlers.Value).ToList()).ToList();
        }

        /// <summary>
        /// Return Counter rules for given rule set that require evaluatoin
        ///  in order
        /// </summary>
        /// <returns></returns>
        public List<RuleRuntimeHandler> GetOrderedConditionHandlers(IRuleSetRuntime ruleSetRuntime)
        {
            return GetOrderedConditionHandlers(ruleSetRuntime, _allHandlers.Value).ToList();
        }

        /// <summary>
        /// Return RuleSetActivationConditions for given rule sets that require evaluation
        ///  in order
        /// </summary>
        /// <returns></returns>
        public List<RuleRuntimeHandler> GetOrderedActivationConditionHandlers(IRuleSetRuntime ruleSetRuntime)
        {
            return GetOrderedActivationConditionHandlers(ruleSetRuntime, _allHandlers.Value).ToList();
        }

        private static IEnumerable<RuleRuntimeHandler> GetOrderedActivationConditionHandlers(IRuleSetRuntime ruleSetRuntime, List<IRuleHandler> allRuleHandlers)
        {
            // Activation conditions run in both Activated and Monitoring modes. They keep the
            // order of ConditionRuntimes and are not sorted by priority.
            var activationConditions = ruleSetRuntime.ConditionRuntimes
                .Where(rr => rr.RuleType == RuleTypeEnum.RuleSetActivationCondition && rr.Mode.IsOneOf(RuleRuntimeModeEnum.Activated, RuleRuntimeModeEnum.Monitoring));

            foreach (var ruleRuntime in activationConditions)
            {
                yield return new RuleRuntimeHandler
                {
                    RuleRuntime = ruleRuntime,
                    RuleHandler =  allRuleHandlers.First(h => h.RuleCanonicalName == ruleRuntime.RuleCanonicalName)
                };
            }
        }

        private static IEnumerable<RuleRuntimeHandler> GetOrderedConditionHandlers(IRuleSetRuntime ruleSetRuntime, List<IRuleHandler> allRuleHandlers)
        {

            // Other conditions run only when Activated. Monitoring entries are skipped here,
            // unlike in the activation list.
            var nonActivationConditions = 
                ruleSetRuntime.ConditionRuntimes
                    .Where(rr => rr.RuleType != RuleTypeEnum.RuleSetActivationCondition && rr.Mode == RuleRuntimeModeEnum.Activated);

            foreach (var ruleRuntime in nonActivationConditions)
            {
                yield return new RuleRuntimeHandler
                {
                    RuleRuntime = ruleRuntime,
                    RuleHandler = allRuleHandlers.First(h => h.RuleCanonicalName == ruleRuntime.RuleCanonicalName)
                };
            }
        }

        private IEnumerable<HandlerOrderingSpec> GetHandlerOrderingSpecs(IEnumerable<IRuleRuntime> ruleRuntimes, List<IRuleHandler> ruleHandlers)
        {
            // This is an inner join on canonical name. A runtime with no matching handler is
            // dropped silently, while a name shared by two handlers yields that runtime twice.
            return ruleRuntimes.Join(ruleHandlers, 
                ruleRuntime => ruleRuntime.RuleCanonicalName, 
                handler => handler.RuleCanonicalName, 
                (ruleRuntime, handler) => GetHandlerOrderingSpec(handler, ruleRuntime));
        }

        private HandlerOrderingSpec GetHandlerOrderingSpec(IRuleHandler handler, IRuleRuntime ruleRuntime)
        {
            switch (handler.HandlerType)
            {
                case RuleHandlerTypeEnum.Counter:
                    return new HandlerOrderingSpec
                               {
                                   Group1Ordering = 1,
                                   Group2Ordering = ruleRuntime.Priority,
                                   Group3Ordering = 1,
                                   Handler = handler,
                                   Runtime = ruleRuntime
                               };
                case RuleHandlerTypeEnum.Restart:
                    return new HandlerOrderingSpec
                               {
                                   Group1Ordering = 1,
                                   Group2Ordering = ruleRuntime.Priority,
                                   Group3Ordering = 2,
                                   Handler = handler,
                                   Runtime = ruleRuntime
                               };
                case RuleHandlerTypeEnum.Violation:
                    return new HandlerOrderingSpec
                               {
                                   Group1Ordering = 2,
                                   Group2Ordering = ruleRuntime.Priority,
                                   Handler = handler,
                                   Runtime = ruleRuntime
                               };
                case RuleHandlerTypeEnum.Notification:
                    return new HandlerOrderingSpec
                               {
                                   Group1Ordering = 3,
                                   Group2Ordering = ruleRuntime.Priority,
                                   Handler = handler,
                                   Runtime = ruleRuntime
                               };
                default:
                    // Any new RuleHandlerTypeEnum value must be given a case here. Otherwise
                    // building the ordered list throws as soon as a runtime maps to such a
                    // handler.
                    throw new NotSupportedException($"Handler type {handler.HandlerType} is not supported");
            }
        }
        /// <summary>
        /// This method relies on the handlers being compiled into the same assembly
        /// as this class.
        /// Certainly not optimal but it won't change under normal band change schedule
        /// Otherwise a more sophisticated approach would be required, might be a good candidate for
        /// moving to the Infrastructure layer
        /// </summary>
        /// <returns>Handler lists</returns>
        private static List<IRuleHandler> LoadHandlers()
        {
            // this is a bit dodgy but as long as we have the right reference
            // we can just return local types
            var executorType = typeof(RuleExecutor);

            // Only public, concrete classes in the assembly holding RuleExecutor are picked up.
            // Each needs a public parameterless constructor, or Activator.CreateInstance throws on
            // first use of _allHandlers. Because it is a Lazy, every later access rethrows that
            // same failure.
            return executorType.GetTypeInfo().Assembly.ExportedTypes
                .Where(type => type.GetTypeInfo().IsClass && 
                    !type.GetTypeInfo().IsAbstract && 
                    typeof(IRuleHandler).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
                .Select(type => (IRuleHandler)Activator.CreateInstance(type))
                .ToList();
        }

        private static IEnumerable<RuleRuntimeHandler> GetOrderedHandlers(List<HandlerOrderingSpec> ruleHandlers)
        {
            // Counter and Restart handlers are kept whatever their mode, so a Monitoring counter
            // still runs; Violation and Notification handlers run only when Activated. This
            // differs from the doc summary above, which says counters too need Mode Activated.
            return ruleHandlers.Where(t => t.Runtime.Mode == RuleRuntimeModeEnum.Activated ||
                    t.Handler.HandlerType.IsOneOf(RuleHandlerTypeEnum.Counter, RuleHandlerTypeEnum.Restart))
                .OrderBy(t => t.Group1Ordering)
                .ThenBy(t => t.Group2Ordering)
                .ThenBy(t => t.Group3Ordering)
                .Select(t => new RuleRuntimeHandler{ RuleHandler = t.Handler, RuleRuntime = t.Runtime});
        }
    }
}
