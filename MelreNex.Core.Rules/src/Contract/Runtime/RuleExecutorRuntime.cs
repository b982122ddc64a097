/*
 * Bundles the state a rule executor works on: a configuration signature, global settings, the
 * prioritised rule set runtimes and one runtime per rule. The per-rule list is built lazily on
 * first access, either from a supplied list or by asking the factory for every known rule and
 * keeping only the General, RestRestart and WindowLimit ones. Typed properties then look a rule up
 * by canonical name. RuleRuntimeFactory discovers runtime types once, by reflection over the
 * assembly that declares IRuleRuntime, and the extension methods reset a runtime whose recorded
 * dependent window no longer matches that rule's current window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MelreNex.Core.Rules.Handlers.Rules.DrivingLimit;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowConsecutiveRestRestart;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowSbExclusion;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestConsecutiveRestRestart;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodConsecutiveRestRestart;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;
using Rule = MelreNex.Core.Rules.DomainObjects.RuleCanonicalNameRegistry;
using System.Linq;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    public class RuleExecutorRuntime
    {
        /// <summary>
        /// Kept so that DeepCopy can hand the same factory to the copy.
        /// </summary>
        private readonly IRuleRuntimeFactory _ruleRuntimeFactory;

        public string RuleSetConfigurationSignature { get; set; }
        public GlobalRuleSetRuntime GlobalRuleSetRuntime { get; set; } = new GlobalRuleSetRuntime();
        public RuleSetRuntimes PrioritisedRuleSetRuntimes { get; set; } = new RuleSetRuntimes();

        /// <summary>
        /// Lazy, so the reflection-driven build in LoadRuleRuntimes runs only when the rules are
        /// first read; with the default Lazy mode, concurrent first reads still build the list
        /// once.
        /// </summary>
        private readonly Lazy<RuleRuntimes> _ruleRuntimes;

        public RuleExecutorRuntime(IRuleRuntimeFactory ruleRuntimeFactory, RuleRuntimes ruleRuntimes = null)
        {
            _ruleRuntimeFactory = ruleRuntimeFactory;
            // A supplied list is used as it is, which is how DeepCopy passes its copied runtimes
            // without a rebuild; otherwise the factory builds the list on first access.
            _ruleRuntimes = ruleRuntimes != null ? new Lazy<RuleRuntimes>(() => ruleRuntimes) : new Lazy<RuleRuntimes>(() => LoadRuleRuntimes(ruleRuntimeFactory));
        }

        private static RuleRuntimes LoadRuleRuntimes(IRuleRuntimeFactory ruleRuntimeFactory)
        {
            var allRuntimes = new RuleRuntimes();
            var ruleRuntimesRequiredForLogbookExport = ruleRuntimeFactory.GetAllRuleNames();

            // Every discovered rule is instantiated and then filtered with IsOneOf on General,
            // RestRestart and WindowLimit, so runtimes of other rule types never enter the list
            // and GetRuntimeForRule returns null for them.
            allRuntimes.AddRange(ruleRuntimesRequiredForLogbookExport.Select(ruleRuntimeFactory.CreateRuntimeForRule).Where(runtimeForRule => runtimeForRule.RuleType.IsOneOf(RuleTypeEnum.General,RuleTypeEnum.RestRestart,RuleTypeEnum.WindowLimit)));

            return allRuntimes;
        }

        public RuleRuntimes RuleRuntimes
        {
            get { return _ruleRuntimes.Value; }
        }

        public IRuleRuntime GetRuntimeForRule(DomainObjects.RuleCanonicalName ruleCanonicalName)
        {
            // Checked first because the RuleRuntimes name indexer uses First and throws when
            // nothing matches; callers get null instead.
            if (RuleRuntimes.ContainsRuntimeForRule(ruleCanonicalName))
                return RuleRuntimes[ruleCanonicalName];

            return null;
        }

        public RuleRuntimes GetActiveRuleRuntimes()
        {
            // A new list holding the same runtime instances, not copies, so changes made through
            // it reach this runtime's rules.
            return new RuleRuntimes(RuleRuntimes.Where(rr => rr.Mode == RuleRuntimeModeEnum.Activated));
        }

        /// <summary>
        /// Each typed property scans the list and casts with as, which gives null when the rule is
        /// absent or its runtime does not implement the interface.
        /// </summary>
        public IDrivingWindowLimitRuleRuntime DrivingWindowLimitRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DrivingWindowLimit) as IDrivingWindowLimitRuleRuntime; }
        }

        public IDutyPeriodLimitRuleRuntime DutyPeriodLimitRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DutyPeriodLimit) as IDutyPeriodLimitRuleRuntime; }
        }

        public IDrivingLimitRuleRuntime DrivingLimitRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DrivingLimit) as IDrivingLimitRuleRuntime; }
        }

        public IDrivingWindowConsecutiveRestRestartRuleRuntime DrivingWindowConsecutiveRestRestartRuleRuntime
        {
            get {return GetRuntimeForRule(Rule.DrivingWindowConsecutiveRestRestart) as IDrivingWindowConsecutiveRestRestartRuleRuntime;}
        }

        public IDrivingWindowEquivalentRestRestartRuleRuntime DrivingWindowEquivalentRestRestartRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DrivingWindowEquivalentRestRestart) as IDrivingWindowEquivalentRestRestartRuleRuntime;}
        }

        public IDrivingWindowSleeperBerthExclusionRuleRuntime DrivingWindowSleeperBerthExclusionRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DrivingWindowSleeperBerthExclusion) as IDrivingWindowSleeperBerthExclusionRuleRuntime;}
        }

        public IDrivingWithoutRestConsecutiveRestRestartRuleRuntime DrivingWithoutRestConsecutiveRestRestartRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DrivingWithoutRestConsecutiveRestRestart) as IDrivingWithoutRestConsecutiveRestRestartRuleRuntime;}
        }

        public IDrivingWithoutRestLimitRuleRuntime DrivingWithoutRestLimitRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DrivingWithoutRestLimit) as IDrivingWithoutRestLimitRuleRuntime;}
        }

        public IDutyPeriodConsecutiveRestRestartRuleRuntime DutyPeriodConsecutiveRestRestartRuleRuntime
        {
            get { return GetRuntimeForRule(Rule.DutyPeriodConsecutiveRestRestart) as IDutyPeriodConsecutiveRestRestartRuleRuntime;}
        }


        public RuleExecutorRuntime DeepCopy()
        {
            // Reading RuleRuntimes builds an unbuilt list before it is copied; the factory is
            // shared, and the other members are copied through their own DeepCopy.
            return new RuleExecutorRuntime(_ruleRuntimeFactory, RuleRuntimes.DeepCopy())
            {
                RuleSetConfigurationSignature = RuleSetConfigurationSignature,
                GlobalRuleSetRuntime = GlobalRuleSetRuntime.DeepCopy(),
                PrioritisedRuleSetRuntimes = PrioritisedRuleSetRuntimes.DeepCopy()
            };
        }


    }

    public static class RuleRuntimeExtensions
    {
        /// <summary>
        /// DependentRuleRuntimeWindowId holds the WindowId the dependent rule had when this rule's
        /// window opened.
        /// </summary>
        public static void ResetIfDependentWindowHasChanged(this IRuleRuntime ruleRuntime, IRuleRuntime dependentRuleRuntime)
        {
            // Example: this rule opened while the dependent rule had window A; the dependent later
            // starts window B or is reset to Guid.Empty, the ids differ, and this counter is
            // reset.
            if (ruleRuntime.DependentRuleRuntimeWindowId != dependentRuleRuntime.WindowId)
            {
                ruleRuntime.ResetCounter();
            }
        }

        public static void ResetIfDependentWindowHasChangedAndHasStarted(this IRuleRuntime ruleRuntime, IRuleRuntime dependentRuleRuntime)
        {
            // Same check, but a dependent rule whose counter is not started never causes a reset,
            // so an idle dependent leaves this counter running.
            if (dependentRuleRuntime.Counter.IsStarted && ruleRuntime.DependentRuleRuntimeWindowId != dependentRuleRuntime.WindowId) 
                ruleRuntime.ResetCounter();
        }
    }

    public class RuleRuntimeFactory : IRuleRuntimeFactory
    {
        /// <summary>
        /// Built once per factory instance on first use and then reused for every lookup and
        /// creation.
        /// </summary>
        private readonly Lazy<Dictionary<DomainObjects.RuleCanonicalName, Type>> _cachedRuleRuntimes = new Lazy<Dictionary<DomainObjects.RuleCanonicalName, Type>>(ValueFactory);


        public IRuleRuntime CreateRuntimeForRule(DomainObjects.RuleCanonicalName ruleCanonicalName)
        {
            return CreateRuleRuntimeInstance(ruleCanonicalName);
        }


        public IEnumerable<IRuleRuntime> CreateAllInstances()
        {
            // Select is deferred, so a fresh instance per known rule is created each time the
            // sequence is enumerated.
            return _cachedRuleRuntimes.Value.Keys.Select(CreateRuleRuntimeInstance);
        }

        public IEnumerable<DomainObjects.RuleCanonicalName> GetAllRuleNames()
        {
            // This is the dictionary's live key collection, with one entry per discovered runtime
            // type.
            return _cachedRuleRuntimes.Value.Keys;
        }

        private IRuleRuntime CreateRuleRuntimeInstance(DomainObjects.RuleCanonicalName ruleCanonicalName)
        {
            // An unknown name throws KeyNotFoundException from the dictionary indexer; each call
            // returns a new runtime in its default state.
            return (IRuleRuntime)Activator.CreateInstance(_cachedRuleRuntimes.Value[ruleCanonicalName]);
        }

        private static Dictionary<DomainObjects.RuleCanonicalName, Type> ValueFactory()
        {
            // Only exported, non-abstract classes in the assembly that declares IRuleRuntime are
            // considered. Each is instantiated once through its public parameterless constructor
            // just to read its RuleCanonicalName; a type without that constructor makes
            // CreateInstance throw, and two types with the same name make ToDictionary throw
            // ArgumentException.
            return typeof(IRuleRuntime).GetTypeInfo().Assembly.ExportedTypes
                .Where(type => type.GetTypeInfo().IsClass && !type.GetTypeInfo().IsAbstract && typeof(IRuleRuntime).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
                .Select(type => (IRuleRuntime)Activator.CreateInstance(type))
                .ToDictionary(rr => rr.RuleCanonicalName, rr => rr.GetType());
        }
    }
}
