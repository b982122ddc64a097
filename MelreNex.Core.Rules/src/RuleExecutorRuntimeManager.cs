/*
 * Keeps a RuleExecutorRuntime in step with a chosen list of rule sets. Adding or removing a set
 * rebuilds the selection from the current runtimes and passes it to
 * UpdateRuntimeToMatchSelectedRuleSets, which skips the rebuild when the configuration signature
 * is unchanged. A rebuild takes a deep copy of each set's configuration, sorted by ascending
 * Priority, and creates or drops rule set runtimes to match. It then lets each Monitoring set hand
 * rules and global parameters down to later sets, initialises the global runtime from Activated
 * sets, and sets the mode and parameters of every condition and rule runtime. Each step of
 * UpdateRuntime reads state that the step before it wrote, so their order matters.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.EventStream;

namespace MelreNex.Core.Rules
{
    public class RuleExecutorRuntimeManager : IRuleExecutorRuntimeManager
    {
        /// <summary>
        /// Supplies each rule set's stored configuration by canonical name; the manager only edits
        /// deep copies of what it returns.
        /// </summary>
        private readonly IRuleSetConfigurationProvider _ruleSetConfigurationProvider;
        private readonly IRuleSetSignatureGenerator _signatureGenerator;
        /// <summary>
        /// Creates the runtime object for each condition of a newly added rule set.
        /// </summary>
        private readonly IRuleRuntimeFactory _ruleRuntimeFactory;

        public RuleExecutorRuntimeManager(IRuleSetConfigurationProvider ruleSetConfigurationProvider, IRuleSetSignatureGenerator signatureGenerator, IRuleRuntimeFactory ruleRuntimeFactory)
        {
            _ruleSetConfigurationProvider = ruleSetConfigurationProvider;
            _signatureGenerator = signatureGenerator;
            _ruleRuntimeFactory = ruleRuntimeFactory;
        }

        /// <summary>
        /// Does nothing when a runtime with the same canonical name already exists, so adding a set
        /// twice neither duplicates it nor replaces its user-selected parameters.
        /// </summary>
        public void AddRuleSetToRuntime(SelectedRuleSet selectedRuleSet, RuleExecutorRuntime currentRuntime)
        {
            if (currentRuntime.PrioritisedRuleSetRuntimes.All(rsr => rsr.RuleSetCanonicalName != selectedRuleSet.RuleSetCanonicalName))
            {
                var selectedRuleSets = GetSelectedRuleSets(currentRuntime);
                selectedRuleSets.Add(selectedRuleSet);
                UpdateRuntimeToMatchSelectedRuleSets(selectedRuleSets, currentRuntime);
            }
        }

        /// <summary>
        /// Turns the live rule set runtimes back into a selection and carries each set's
        /// user-selected parameters, so a rebuild keeps them.
        /// </summary>
        private static List<SelectedRuleSet> GetSelectedRuleSets(RuleExecutorRuntime currentRuntime)
        {
            return currentRuntime.PrioritisedRuleSetRuntimes.Select(rsr => new SelectedRuleSet
                                                                           {
                                                                               RuleSetCanonicalName = rsr.RuleSetCanonicalName,
                                                                               UserSelectedParameters = rsr.UserSelectedParameterAcrossRules
                                                                           })
                                                            .ToList();
        }

        /// <summary>
        /// Removing a name that has no runtime is a no-op; otherwise the rebuild runs with every
        /// other set's current selection.
        /// </summary>
        public void RemoveRuleSetFromRuntime(DomainObjects.RuleSetCanonicalName ruleSetCanonicalName, RuleExecutorRuntime currentRuntime)
        {
            if (currentRuntime.PrioritisedRuleSetRuntimes.Any(rsr => rsr.RuleSetCanonicalName == ruleSetCanonicalName))
            {
                var selectedRuleSets = GetSelectedRuleSets(currentRuntime).Where(srs => srs.RuleSetCanonicalName != ruleSetCanonicalName).ToList();
                UpdateRuntimeToMatchSelectedRuleSets(selectedRuleSets, currentRuntime);
            }
        }

        public void UpdateRuntimeToMatchSelectedRuleSets(IEnumerable<SelectedRuleSet> selectedRuleSets, RuleExecutorRuntime currentRuntime)
        {
            var augmentedRuleSets = GetOrderedRuleSetConfigurations(selectedRuleSets);
            var newRuleSetConfigurationSignature = _signatureGenerator.GenerateSignature(augmentedRuleSets.Select(ars => ars.RuleSetConfiguration));
            // The signature covers only the copied, not yet merged configurations, so a selection
            // that differs only in user-selected parameters is treated as unchanged and nothing is
            // rebuilt.
            if (newRuleSetConfigurationSignature == currentRuntime.RuleSetConfigurationSignature) return;

            UpdateRuntime(currentRuntime, augmentedRuleSets);

            // Stored only after UpdateRuntime returns, so if the rebuild throws, the old signature
            // stays and the next call tries again.
            currentRuntime.RuleSetConfigurationSignature = newRuleSetConfigurationSignature;
        }

        /// <summary>
        /// Rebuilds from the provider's current configurations without comparing signatures, and
        /// leaves the stored signature as it was.
        /// </summary>
        public void ReloadExistingRuleSetRuntimes(RuleExecutorRuntime currentRuntime)
        {
            var selectedRuleSets = GetSelectedRuleSets(currentRuntime);
            var augmentedRuleSets = GetOrderedRuleSetConfigurations(selectedRuleSets);
            UpdateRuntime(currentRuntime, augmentedRuleSets);
        }

        private void UpdateRuntime(RuleExecutorRuntime currentRuntime, List<AugmentedRuleSet> augmentedRuleSets)
        {
            // Must run first: it attaches a RuleSetRuntime to every augmented set, and the merge
            // and the later steps read its Mode.
            SyncRuleSetRuntimesToConfig(currentRuntime, augmentedRuleSets);

            MergeRulesAndParameters(augmentedRuleSets);

            // The sync appends new runtimes at the end, so the list is re-sorted by ascending
            // Priority to match the order of augmentedRuleSets, which the mode pass relies on.
            currentRuntime.PrioritisedRuleSetRuntimes = new RuleSetRuntimes(currentRuntime.PrioritisedRuleSetRuntimes.OrderBy(rsr => rsr.Priority));

            var globalParameters = MergeGlobalParameters(augmentedRuleSets);
            // Initialised before the mode pass because each condition and rule runtime is
            // reinitialised with a reference to this global runtime.
            currentRuntime.GlobalRuleSetRuntime.Initialise(globalParameters);

            UpdateRuleRuntimesModesAndParameters(currentRuntime, augmentedRuleSets);
        }

        /// <summary>
        /// Walks the sets in ascending Priority and lets only the most recent Monitoring set, the
        /// stack top, pass its data to the current set. That top was itself merged with its own
        /// predecessor, so inheritance chains through successive Monitoring sets. Sets in other
        /// modes receive inherited data but never pass it on.
        /// </summary>
        internal void MergeRulesAndParameters(IEnumerable<AugmentedRuleSet> augmentedRuleSets)
        {
            var monitoringRuleSetConfigurationHierarchy = new Stack<RuleSetConfiguration>();

            foreach (var augmentedRuleSet in augmentedRuleSets)
            {
                if (monitoringRuleSetConfigurationHierarchy.Any())
                {
                    foreach (var globalParameter in monitoringRuleSetConfigurationHierarchy.Peek().GlobalParameters)
                    {
                        // A global parameter the current set already names keeps the current set's
                        // value; only missing ones are copied down.
                        if (!augmentedRuleSet.RuleSetConfiguration.GlobalParameters.Contains(globalParameter.Name))
                            augmentedRuleSet.RuleSetConfiguration.GlobalParameters.AddOrReplace(globalParameter);
                    }

                    foreach (var inheritedRule in monitoringRuleSetConfigurationHierarchy.Peek().Rules)
                    {
                        var ruleToUpdate = augmentedRuleSet.RuleSetConfiguration.Rules.FirstOrDefault(r => r.RuleCanonicalName == inheritedRule.RuleCanonicalName);
                        // An inherited Mandatory rule upgrades a same-named rule in the current
                        // set to Mandatory, but it is not added when the current set lacks that
                        // rule.
                        if (ruleToUpdate != null && inheritedRule.ActivationType == DomainObjects.RuleSetRuleActivationTypeEnum.Mandatory)
                            ruleToUpdate.ActivationType = DomainObjects.RuleSetRuleActivationTypeEnum.Mandatory;

                        // A non-Mandatory inherited rule is copied in when it is absent, and its
                        // parameters are merged unless the current rule is Mandatory, whose
                        // parameters stay untouched. Example: inherited {a=1, b=2} and current
                        // {b=5} seed a new collection with a and b, then AddOrReplace applies b=5,
                        // giving {a=1, b=5}.
                        if (inheritedRule.ActivationType != DomainObjects.RuleSetRuleActivationTypeEnum.Mandatory)
                        {
                            if (ruleToUpdate == null || ruleToUpdate.ActivationType != DomainObjects.RuleSetRuleActivationTypeEnum.Mandatory)
                            {
                                if (ruleToUpdate == null)
                                {
                                    // Deep copy, so later edits to this set's rule do not reach
                                    // the parent's configuration.
                                    ruleToUpdate = inheritedRule.DeepCopy();
                                    augmentedRuleSet.RuleSetConfiguration.Rules.Add(ruleToUpdate);
                                }

                                ruleToUpdate.Parameters = BuildParametersFromInheritedRule(inheritedRule, ruleToUpdate);
                            }
                        }
                    }
                }
                // Pushed after merging, so the next set inherits this set's already merged rules
                // and parameters.
                if (augmentedRuleSet.RuleSetRuntime.Mode == Contract.Runtime.RuleSetRuntimeModeEnum.Monitoring)
                    monitoringRuleSetConfigurationHierarchy.Push(augmentedRuleSet.RuleSetConfiguration);
            }
        }

        /// <summary>
        /// Walks the runtimes in ascending Priority. For each set it reinitialises its conditions
        /// and sets their modes, and for non-Monitoring sets it does the same to those shared
        /// RuleRuntimes whose rule appears in the set's configuration. A later set overwrites what
        /// an earlier one wrote for the same rule runtime, so the last non-Monitoring set that
        /// lists a rule decides its mode and parameters.
        /// </summary>
        private void UpdateRuleRuntimesModesAndParameters(RuleExecutorRuntime currentRuntime, List<AugmentedRuleSet> augmentedRuleSets)
        {
            var activeRuleSetConfigurationHierarchy = new Stack<RuleSetConfiguration>();

            foreach (var ruleSetRuntime in currentRuntime.PrioritisedRuleSetRuntimes)
            {
                // A match exists because the sync left runtimes only for selected names.
                var es = augmentedRuleSets.First(ars => ars.RuleSetConfiguration.RuleSetCanonicalName == ruleSetRuntime.RuleSetCanonicalName);
                foreach (var conditionRuntime in ruleSetRuntime.ConditionRuntimes)
                {
                    // First throws if the configuration has no condition with this rule name.
                    var tempConditionConfiguration = es.RuleSetConfiguration.Conditions.First(c => c.RuleCanonicalName == conditionRuntime.RuleCanonicalName);

                    conditionRuntime.Reinitialise(es.RuleSetConfiguration.RuleSetCanonicalName, tempConditionConfiguration.Parameters, currentRuntime.GlobalRuleSetRuntime, new Contract.LogbookRuleSetUserSelectedParameters(es.RuleSetRuntime.UserSelectedParameterAcrossRules.ForRule(tempConditionConfiguration.RuleCanonicalName)));
                    // An activation condition is deactivated only when its set is still Monitoring
                    // and the condition is NotActivated; in a set that is not Monitoring, every
                    // activation condition is activated.
                    if (conditionRuntime.RuleType == Contract.Runtime.RuleTypeEnum.RuleSetActivationCondition)
                    {
                        // allow activation rules to be considered activated and event fired before rule set actually activates
                        conditionRuntime.Mode = ruleSetRuntime.Mode == Contract.Runtime.RuleSetRuntimeModeEnum.Monitoring && tempConditionConfiguration.ActivationType == DomainObjects.RuleSetRuleActivationTypeEnum.NotActivated ? Contract.Runtime.RuleRuntimeModeEnum.Deactivated : Contract.Runtime.RuleRuntimeModeEnum.Activated;
                    }
                    else
                    {
                        // Other conditions follow their configuration alone: NotActivated
                        // deactivates them and any other type activates them.
                        conditionRuntime.Mode = tempConditionConfiguration.ActivationType == DomainObjects.RuleSetRuleActivationTypeEnum.NotActivated ? Contract.Runtime.RuleRuntimeModeEnum.Deactivated : Contract.Runtime.RuleRuntimeModeEnum.Activated;    
                    }
                }

                if (ruleSetRuntime.Mode != Contract.Runtime.RuleSetRuntimeModeEnum.Monitoring)
                {
                    // Monitoring sets leave the shared rule runtimes alone.
                    foreach (var ruleRuntime in currentRuntime.RuleRuntimes)
                    {
                        var tempRuleConfiguration = es.RuleSetConfiguration.Rules.FirstOrDefault(b => b.RuleCanonicalName == ruleRuntime.RuleCanonicalName);
                        if (tempRuleConfiguration != null)
                        {
                            // Looks only at the non-Monitoring sets seen so far, not the current
                            // one; GetRulesToInheritFrom decides which of them is picked.
                            var ruleSetRuleToInheritFrom = GetRulesToInheritFrom(activeRuleSetConfigurationHierarchy, ruleRuntime.RuleCanonicalName).FirstOrDefault();
                            // Activation types with no case here, such as NotActivated, keep the
                            // mode the runtime already had, although its parameters are still
                            // reinitialised below.
                            switch (tempRuleConfiguration.ActivationType)
                            {
                                case DomainObjects.RuleSetRuleActivationTypeEnum.Mandatory:
                                    ruleRuntime.Mode = Contract.Runtime.RuleRuntimeModeEnum.Activated;
                                    break;
                                case DomainObjects.RuleSetRuleActivationTypeEnum.MayBeActivated:
                                    ruleRuntime.Mode = Contract.Runtime.RuleRuntimeModeEnum.Deactivated;
                                    break;
                                case DomainObjects.RuleSetRuleActivationTypeEnum.UseParentRuleConfiguration:
                                    // When no earlier non-Monitoring set lists the rule, the rule
                                    // is deactivated. Otherwise any parent type other than
                                    // NotActivated, including UseParentRuleConfiguration itself,
                                    // counts as activated.
                                    if (ruleSetRuleToInheritFrom == null)
                                        ruleRuntime.Mode = Contract.Runtime.RuleRuntimeModeEnum.Deactivated;
                                    else
                                        ruleRuntime.Mode = ruleSetRuleToInheritFrom.ActivationType == DomainObjects.RuleSetRuleActivationTypeEnum.NotActivated ? Contract.Runtime.RuleRuntimeModeEnum.Deactivated : Contract.Runtime.RuleRuntimeModeEnum.Activated;
                                    break;
                            }
                            ruleRuntime.Reinitialise(es.RuleSetConfiguration.RuleSetCanonicalName, tempRuleConfiguration.Parameters, currentRuntime.GlobalRuleSetRuntime, new Contract.LogbookRuleSetUserSelectedParameters(es.RuleSetRuntime.UserSelectedParameterAcrossRules.ForRule(tempRuleConfiguration.RuleCanonicalName)));
                        }
                    }
                }

                // Pushed after the set's own rules are handled, so a set never inherits from
                // itself.
                if (ruleSetRuntime.Mode != Contract.Runtime.RuleSetRuntimeModeEnum.Monitoring)
                    activeRuleSetConfigurationHierarchy.Push(es.RuleSetConfiguration);
            }
        }

        /// <summary>
        /// Enumerating the input stack yields the most recently pushed configuration first, and
        /// pushing into a new stack reverses that, so the returned top is the rule from the
        /// earliest pushed set. Example: sets A then B both list R; enumeration gives B, then A;
        /// the result's top, and so FirstOrDefault, is A's rule.
        /// </summary>
        private Stack<DomainObjects.RuleSetRule> GetRulesToInheritFrom(Stack<RuleSetConfiguration> ruleSetConfigurationStack, DomainObjects.RuleCanonicalName ruleCanonicalName)
        {
            var rulesToInheritFrom = new Stack<DomainObjects.RuleSetRule>();

            foreach (var ruleSetConfiguration in ruleSetConfigurationStack)
            {
                if (ruleSetConfiguration.Rules.Contains(ruleCanonicalName))
                    rulesToInheritFrom.Push(ruleSetConfiguration.Rules[ruleCanonicalName]);
            }

            return rulesToInheritFrom;
        }

        /// <summary>
        /// When one side is null, the other side's own Parameters instance is returned. Otherwise
        /// the inherited parameters seed a new collection and the overlay's parameters are applied
        /// after them with AddOrReplace.
        /// </summary>
        private DomainObjects.RuleSetParameters BuildParametersFromInheritedRule(DomainObjects.RuleSetRule inheritFrom, DomainObjects.RuleSetRule overlayRule)
        {
            if (inheritFrom == null)
                return overlayRule.Parameters;

            if (overlayRule == null)
                return inheritFrom.Parameters;

            var augmentedParameters = new DomainObjects.RuleSetParameters(inheritFrom.Parameters);
            foreach (var overlayRuleParameter in overlayRule.Parameters)
            {
                augmentedParameters.AddOrReplace(overlayRuleParameter);
            }

            return augmentedParameters;
        }

        /// <summary>
        /// Ensures the rule set runtimes in the runtime manager match the rule set configurations
        /// </summary>
        private void SyncRuleSetRuntimesToConfig(RuleExecutorRuntime currentRuntime, List<AugmentedRuleSet> augmentedSelectedRuleSets)
        {
            // add new rule sets
            augmentedSelectedRuleSets.Where(augmentedRuleSet => !currentRuntime.PrioritisedRuleSetRuntimes.Contains(augmentedRuleSet.RuleSetConfiguration.RuleSetCanonicalName))
                                     .ApplyToAll(ars => currentRuntime.PrioritisedRuleSetRuntimes.Add(CreateRuleSetRuntime(ars.RuleSetConfiguration, ars.SelectedRuleSet.UserSelectedParameters)));

            // remove old rule sets
            currentRuntime.PrioritisedRuleSetRuntimes.ToArray().Where(rsr => !augmentedSelectedRuleSets.Any(ars => ars.RuleSetConfiguration.RuleSetCanonicalName == rsr.RuleSetCanonicalName)).ApplyToAll(rsr => currentRuntime.PrioritisedRuleSetRuntimes.Remove(rsr));

            // Runs after both the adding and the removing pass, so every augmented set gets its
            // live runtime; newly added runtimes start in Monitoring.
            augmentedSelectedRuleSets.ApplyToAll(ars => ars.RuleSetRuntime = currentRuntime.PrioritisedRuleSetRuntimes.First(rsr => rsr.RuleSetCanonicalName == ars.RuleSetConfiguration.RuleSetCanonicalName));
        }

        /// <summary>
        /// Each new set starts in Monitoring, with condition runtimes from the factory; runtimes
        /// for the set's Rules are not created here. A null user selection leaves the runtime's own
        /// collection as it is.
        /// </summary>
        private Contract.Runtime.RuleSetRuntime CreateRuleSetRuntime(DomainObjects.RuleSetConfiguration ruleSetConfiguration, Contract.LogbookRuleSetUserSelectedParameters userSelectedParameters)
        {
            var ruleSetRuntime = new Contract.Runtime.RuleSetRuntime
            {
                RuleSetCanonicalName = ruleSetConfiguration.RuleSetCanonicalName,
                Priority = ruleSetConfiguration.Priority,
                Mode = Contract.Runtime.RuleSetRuntimeModeEnum.Monitoring,
                ConditionRuntimes = CreateRuleRuntimes(ruleSetConfiguration.Conditions)
            };

            if (userSelectedParameters != null)
                ruleSetRuntime.UserSelectedParameterAcrossRules.AddRange(userSelectedParameters);

            return ruleSetRuntime;
        }

        private Contract.Runtime.RuleRuntimes CreateRuleRuntimes(DomainObjects.RuleSetRules ruleSetRules)
        {
            var ruleRuntimes = new Contract.Runtime.RuleRuntimes();
            // A null rule list yields an empty collection rather than null.
            if (ruleSetRules != null)
                ruleRuntimes.AddRange(ruleSetRules.Select(ruleSetRule => CreateRuleRuntime(ruleSetRule.RuleCanonicalName)));
            return ruleRuntimes;
        }

        private Contract.Runtime.IRuleRuntime CreateRuleRuntime(DomainObjects.RuleCanonicalName ruleCanonicalName)
        {
            return _ruleRuntimeFactory.CreateRuntimeForRule(ruleCanonicalName);
        }

        /// <summary>
        /// Each configuration is deep copied, so merging never alters the provider's copy, and
        /// sorted by ascending Priority; OrderBy keeps selection order for ties. ToList
        /// materialises the list once, so the RuleSetRuntime assigned later and the merge edits
        /// stay on the same objects instead of being lost to a re-enumeration.
        /// </summary>
        private List<AugmentedRuleSet> GetOrderedRuleSetConfigurations(IEnumerable<SelectedRuleSet> selectedRuleSets)
        {
            return selectedRuleSets.Select(rs => new AugmentedRuleSet
                                                 {
                                                     SelectedRuleSet = rs,
                                                     RuleSetConfiguration = _ruleSetConfigurationProvider.Get(rs.RuleSetCanonicalName).DeepCopy()
                                                 })
                                   .OrderBy(ars => ars.RuleSetConfiguration.Priority)
                                   .ToList();
        }

        /// <summary>
        /// Only Activated sets contribute, in ascending Priority, so where AddOrReplace replaces an
        /// entry, the later set wins. Monitoring sets add nothing directly, though their values may
        /// already have been merged into a following set's configuration.
        /// </summary>
        private DomainObjects.RuleSetParameters MergeGlobalParameters(List<AugmentedRuleSet> augmentedRuleSets)
        {
            var globalParameters = new DomainObjects.RuleSetParameters();

            foreach (var ruleSet in augmentedRuleSets.Where(rs => rs.RuleSetRuntime.Mode == Contract.Runtime.RuleSetRuntimeModeEnum.Activated))
            {
                foreach (var parameter in ruleSet.RuleSetConfiguration.GlobalParameters)
                {
                    globalParameters.AddOrReplace(parameter);
                }
            }

            return globalParameters;
        }

        /// <summary>
        /// Working record for each selected set: the selection, a private copy of its
        /// configuration, and the runtime attached by SyncRuleSetRuntimesToConfig, which stays null
        /// until that sync runs.
        /// </summary>
        internal class AugmentedRuleSet
        {
            public SelectedRuleSet SelectedRuleSet { get; set; }
            public DomainObjects.RuleSetConfiguration RuleSetConfiguration { get; set; }
            public Contract.Runtime.IRuleSetRuntime RuleSetRuntime { get; set; }
        }
    }
}
