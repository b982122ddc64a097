using System.Linq;
using Android.App;
using Android.OS;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.ViewModels;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Activities
{
    /// <summary>
    /// The hours-of-service rules that apply to the driver: a card for each of the driver's rule
    /// sets, with its limits.
    /// </summary>
    [Activity(Label = "HOS rules")]
    public class HosRulesScreenActivity : AbstractActivity
    {
        protected override int LayoutResource { get { return Resource.Layout.HosRulesScreen; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            FindViewById<MvxListView>(Resource.Id.ruleset_card_content_container).ItemsSource = Mvx.Resolve<ILogbookRuleManager>().AppliedRulesetUserEvents
                .Select(e => e.RuleSetCanonicalName.ToString())
                .Distinct()
                .Select(name => new RuleSetDetailsViewModel(name))
                .ToList();
        }
    }
}
