/*
 * Loads one rule set's configuration by canonical name when constructed and turns it into a title,
 * a short description and one card per UI-visible rule. GetRuleSetDetails walks each rule's
 * parameters, putting the first UI-visible value into the card and appending later ones after
 * hyphens. RuleSetCardItemDetail is the plain row object the view binds to.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Extensions;
using MelreNex.US.MVVM;
using MvvmCross.Platform;
using MelreNex.Core.US.ViewModels;
using MelreNex.Core.US.Profile;

namespace MelreNex.Core.US.ViewModels
{
    public class RuleSetDetailsViewModel : BaseViewModel
    {
        private List<RuleSetCardItemDetail> _ruleSetCardItemDetails;
        private string                      _ruleSetDetailDescription;
        private string                      _ruleSetDetailTitle;

        public string RuleSetDetailDescription
        {
            get { return _ruleSetDetailDescription; }
            set
            {
                _ruleSetDetailDescription = value;
                RaisePropertyChanged(() => RuleSetDetailDescription);
            }
        }

        public string RuleSetDetailTitle
        {
            get { return _ruleSetDetailTitle; }
            set
            {
                _ruleSetDetailTitle = value;
                RaisePropertyChanged(() => RuleSetDetailTitle);
            }
        }

        /// <summary>
        /// If no configuration is found, all three fields stay null; fields are written directly,
        /// so no property change is raised during construction.
        /// </summary>
        public RuleSetDetailsViewModel(string ruleSetCanonicalName)
        {
            var rsc = Mvx.Resolve<ILogbookRuleManager>().GetRuleSetConfiguration(new RuleSetCanonicalName(ruleSetCanonicalName));
            if (rsc != null)
            {
                _ruleSetDetailTitle = rsc.RuleSetDisplayName;
                _ruleSetDetailDescription = rsc.RuleSetShortDescription;
                _ruleSetCardItemDetails = GetRuleSetDetails(rsc);
            }
        }

        public List<RuleSetCardItemDetail> RuleSetCardItemDetails
        {
            get { return _ruleSetCardItemDetails; }
            set
            {
                _ruleSetCardItemDetails = value;
                RaisePropertyChanged(() => RuleSetCardItemDetails);
            }
        }

        /// <summary>
        /// For a UI-visible rule whose UI-visible parameters format as A, B and C, a hidden
        /// parameter between them is skipped and the card value becomes "A-B-C".
        /// </summary>
        internal List<RuleSetCardItemDetail> GetRuleSetDetails(RuleSetConfiguration ruleSetConfiguration)
        {
            var retVal = new List<RuleSetCardItemDetail>();

            foreach (var rule in ruleSetConfiguration.Rules)
            {
                if (!rule.IsUsedByUI)
                {
                    continue;
                }

                // This default card is added as is when a UI-visible rule has no UI-visible
                // parameter, leaving all three row properties null.
                var card = new RuleSetCardItemDetail();
                // cardCreated turns true after the first UI parameter is handled;
                // false means the card still needs creating.
                bool cardCreated = false;

                foreach (var value in rule.Parameters)
                {
                    if (!value.IsUsedByUI)
                    {
                        continue;
                    }

                    // The first visible parameter creates the card, so the rule's name and
                    // description are set once per card.
                    if (!cardCreated)
                        card = new RuleSetCardItemDetail
                        {
                            RuleSetDetailRowName = rule.RuleDisplayName,
                            RuleSetDetailRowDescription = rule.RuleShortDescription,
                            RuleSetDetailRowValue = value.Value.ToSimpleTimeString()
                        };
                    else
                        card.RuleSetDetailRowValue += String.Format("-{0}", value.Value.ToSimpleTimeString());

                    cardCreated = true;
                }
                retVal.Add(card);
            }
            return retVal;
        }
    }

    /// <summary>
    /// Carries one rule's display name, short description and joined parameter values as plain
    /// strings, with no change notification.
    /// </summary>
    public class RuleSetCardItemDetail
    {
        public string RuleSetDetailRowName { get; set; }
        public string RuleSetDetailRowDescription { get; set; }
        public string RuleSetDetailRowValue { get; set; }
    }
}
