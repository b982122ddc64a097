/*
 * Base for per-rule runtimes: it keeps a rule's parameters, activation mode and counter, and tags
 * each counting window with a fresh Guid. Reinitialise stores the rule set name and parameters
 * before calling the LoadParameters hook, so subclasses read parameters that are already in place.
 * Starting the counter, or an increment that reports it started, opens a new WindowId and records
 * the dependent rule's window id; ResetCounter sets both back to Guid.Empty. DeepCopy clones
 * shallowly but gives the copy its own counter.
 */
using System;
using System.Diagnostics;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Counters;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    [DebuggerDisplay("{RuleSetCanonicalName} {RuleCanonicalName} {Mode}")]
    public abstract class RuleRuntime : IRuleRuntime
    {
        protected IRuleSetParameterReader _ruleSetParameterReader = new RuleSetParameterReader();
        protected IWriteableCounter _counter = new Counter();

        public RuleRuntimeModeEnum Mode { get; set; } = RuleRuntimeModeEnum.Deactivated;
        public RuleSetCanonicalName RuleSetCanonicalName { get; private set; }
        public abstract RuleCanonicalName RuleCanonicalName { get; }
        /// <summary>
        /// Subclasses that do not override this report the largest ushort, 65535.
        /// </summary>
        public virtual ushort Priority { get { return UInt16.MaxValue; } }
        public RuleSetParameters Parameters { get; private set; } = new RuleSetParameters();
        public LogbookRuleSetUserSelectedParameters UserSelectedParameters { get; private set; } = new LogbookRuleSetUserSelectedParameters();
        /// <summary>
        /// Guid.Empty while no window is open.
        /// </summary>
        public Guid WindowId { get; private set; } = Guid.Empty;  //Counter Window Id
        public Guid DependentRuleRuntimeWindowId { get; protected set; } = Guid.Empty; //Apply in case of hierarchy
        public virtual IReadOnlyCounter Counter {
            get { return _counter; }
        }

        public abstract RuleTypeEnum RuleType { get; }

        /// <summary>
        /// May be called again on the same instance; it replaces the parameters but leaves the
        /// counter, Mode and window ids untouched.
        /// </summary>
        public void Reinitialise(RuleSetCanonicalName ruleSetCanonicalName, RuleSetParameters parameters, GlobalRuleSetRuntime globalRuntime, LogbookRuleSetUserSelectedParameters userSelectedParameters)
        {
            RuleSetCanonicalName = ruleSetCanonicalName;
            Parameters = parameters;
            UserSelectedParameters = userSelectedParameters;
            LoadParameters(globalRuntime);
        }

        public virtual void StartCounter(DateTime startDateTime, Guid dependentRuleRuntimeWindowId)
        {
            _counter.Start(startDateTime);
            // A new Guid on each start lets rules that depend on this one detect, through
            // RuleRuntimeExtensions, that the window changed.
            WindowId = Guid.NewGuid();
            DependentRuleRuntimeWindowId = dependentRuleRuntimeWindowId;
        }

        public virtual void StopCounter(DateTime stopDateTime)
        {
            // A stop leaves WindowId unchanged, so a stop alone does not reset rules tied to this
            // window.
            _counter.Stop(stopDateTime);
        }

        public virtual void ResetCounter()
        {
            _counter.Reset();
            WindowId = Guid.Empty;
            DependentRuleRuntimeWindowId = Guid.Empty;
        }

        public virtual CounterIncrementResult IncrementCounter(LogbookEntryEvent latestEntry, DateTime endTimeForRequest, Guid dependentRuleRuntimeWindowId)
        {
            var incrementResult = _counter.Increment(latestEntry, endTimeForRequest);
            // Window ids change only when this increment actually started the counter; increments
            // into an open window keep the current ids.
            if (incrementResult.DidStart)
            {
                WindowId = Guid.NewGuid();
                DependentRuleRuntimeWindowId = dependentRuleRuntimeWindowId;
            }
            return incrementResult;
        }

        public virtual void SetCounterOffset(string tag, TimeSpan offset)
        {
            _counter.SetOffset(tag, offset);
        }

        protected virtual void LoadParameters(GlobalRuleSetRuntime globalRuntime){}

        public virtual IRuleRuntime DeepCopy()
        {
            var copy = (RuleRuntime) MemberwiseClone();

            // MemberwiseClone shares Parameters, UserSelectedParameters and the parameter reader
            // with the original, so only the counter is duplicated, which lets copies count
            // independently.
            if (Counter != null)
                copy._counter = _counter.DeepCopy() as IWriteableCounter;

            return copy;
        }


    }
}
