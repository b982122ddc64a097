/*
 * Checks that RuleSetDetailsViewModel builds its title, description and rule cards from the
 * configuration that a faked ILogbookRuleManager returns. It also checks that the view model asks
 * for that configuration by the name passed to its constructor.
 */
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Xunit;

namespace MelreNex.Tests
{
    public class RuleSetDetailsTests
    {
        /// <summary>
        /// Single-quoted JSON, which Json.NET accepts. DrivingLimit is marked as not used by the
        /// UI, and so is the LimitExtension parameter, so neither should appear.
        /// </summary>
        const string Configuration = @"{
            'ruleSetCanonicalName': 'InterstatePropertyBaseline', 'ruleSetDisplayName': 'Interstate', 'ruleSetShortDescription': '70 hour / 8 day',
            'rules': [
                { 'ruleCanonicalName': 'DrivingWindowLimit', 'ruleDisplayName': 'Window', 'ruleShortDescription': 'Driving window', 'usedByUi': true,
                  'parameters': [ { 'name': 'Limit', 'value': '14:00:00', 'usedByUi': true }, { 'name': 'LimitExtension', 'value': '02:00:00', 'usedByUi': false },
                                  { 'name': 'Extended', 'value': '16:30:00', 'usedByUi': true } ] },
                { 'ruleCanonicalName': 'DrivingLimit', 'ruleDisplayName': 'Driving', 'usedByUi': false,
                  'parameters': [ { 'name': 'Limit', 'value': '11:00:00', 'usedByUi': true } ] } ] }";

        [Fact]
        public void EachRuleShownGetsACardWithItsLimitsJoined()
        {
            TestApp.Reset();
            Mvx.RegisterSingleton(Fake<ILogbookRuleManager>.Create(out var rules));
            rules.Returns["GetRuleSetConfiguration"] = JsonConvert.DeserializeObject<RuleSetConfiguration>(Configuration);

            var viewModel = new RuleSetDetailsViewModel("InterstatePropertyBaseline");

            Assert.Equal(("Interstate", "70 hour / 8 day"), (viewModel.RuleSetDetailTitle, viewModel.RuleSetDetailDescription));
            // There is a single card, because DrivingLimit is left out.
            var card = Assert.Single(viewModel.RuleSetCardItemDetails);
            // Only the two parameters used by the UI appear, 14:00:00 and 16:30:00. They are
            // joined as 14-16:30, with the zero minutes dropped from the first.
            Assert.Equal(("Window", "Driving window", "14-16:30"), (card.RuleSetDetailRowName, card.RuleSetDetailRowDescription, card.RuleSetDetailRowValue));
            // The manager is called exactly once, with the name given to the constructor.
            Assert.Equal("InterstatePropertyBaseline", ((RuleSetCanonicalName)rules.Calls.Single().Args[0]).ToString());
        }
    }
}
