/*
 * Keeps a list of potential-violation intervals for each rule. Add opens an interval at a start
 * time, StopPotentialViolation closes the open ones, and IsInPotentialViolation tests whether a
 * moment falls inside any of them. Every member goes through GetForRule, which creates a rule's
 * list on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Counters
{
    public class PotentialViolations
    {
        private readonly Dictionary<RuleCanonicalName, List<PotentialViolation>>
            _potentialViolationDictionary = new Dictionary
                <RuleCanonicalName, List<PotentialViolation>>();

        public void Add(DateTime start, RuleCanonicalName ruleCanonicalName)
        {
            var forRule = GetForRule(ruleCanonicalName);

            // A start that is already present for the rule is ignored, even if that violation has
            // since been stopped.
            if (forRule.All(b => b.Start != start))
            {
                forRule.Add(new PotentialViolation
                {
                    Start = start,
                    End = DateTime.MaxValue,
                    RuleCanonicalName = ruleCanonicalName
                });
            }
        }

        public bool IsInPotentialViolation(RuleCanonicalName ruleCanonicalName, DateTime dateTimeToCheck)
        {
            // Intervals are half-open, so a time equal to End is no longer in violation; open
            // intervals end at DateTime.MaxValue.
            return GetForRule(ruleCanonicalName).Any(b => b.Start <= dateTimeToCheck && b.End > dateTimeToCheck);
        }

        public void Clear()
        {
            _potentialViolationDictionary.Clear();
        }

        public void ClearForRule(RuleCanonicalName ruleCanonicalName)
        {
            GetForRule(ruleCanonicalName).Clear();
        }

        /// <summary>
        /// Returns the stored list itself, so callers that add or clear entries change this
        /// collection; asking for an unknown rule adds an empty list.
        /// </summary>
        public List<PotentialViolation> GetForRule(RuleCanonicalName ruleCanonicalName)
        {
            if (!_potentialViolationDictionary.ContainsKey(ruleCanonicalName))
            {
                _potentialViolationDictionary[ruleCanonicalName] = new List<PotentialViolation>();
            }
            return _potentialViolationDictionary[ruleCanonicalName];
        }

        public void StopPotentialViolation(RuleCanonicalName ruleCanonicalName, DateTime endTime)
        {
            // Only entries still open, with End at MaxValue, are given the end time; closed ones
            // keep theirs.
            GetForRule(ruleCanonicalName).Where(b => !b.IsStopped).ApplyToAll(b =>
            {
                b.End = endTime;
            });
        }
    }
}
