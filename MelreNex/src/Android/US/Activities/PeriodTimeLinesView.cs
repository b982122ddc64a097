using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.HelpOverlay;
using MelreNex.Core.US;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.HelpOverlays;
using MelreNex.US.Logbook;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Android.US.Activities
{
    /// <summary>
    /// The logbook: the carrier header, the summary tiles of the latest rules run, the current
    /// timeline with its violations (TimelineViewModel), and the last eight days, each opening its
    /// day view.
    /// </summary>
    [Activity(Label = "Logbook")]
    public class PeriodTimeLinesView : AbstractMvxActivity<PeriodTimeLinesViewModel>, IInfographicTiles
    {
        private TimelineViewModel _timeline;
        private MvxSubscriptionToken _countersUpdatedMessageToken;
        private HelpOverlayLayout _helpOverlay;

        protected override int LayoutResource { get { return Resource.Layout.LogbookMainScreen; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _timeline = new TimelineViewModel(Mvx.Resolve<ITimelineManager>(), Mvx.Resolve<MelreNex.US.Logging.ILogger>(), Mvx.Resolve<IMvxMessenger>());
            _timeline.PropertyChanged += (s, e) => RunOnUiThread(ShowTimeline);
            _countersUpdatedMessageToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<CountersHaveBeenUpdatedMessage>(ShowCounters);

            ViewModel.IsEightDayViewVisible = true;
            ViewModel.UpdateHeaderDetails();
            ViewModel.UpdateDutyPeriodSegments();
            ShowCounters(Mvx.Resolve<ILogbookCounterManager>().GetCountersState());
            FindViewById<Button>(Resource.Id.SnapshotButton).Click += (s, e) => StartActivity(new Intent(this, typeof(LogbookSnapshotScreenActivity)));
            _helpOverlay = HelpOverlayLayout.Enter(this, FindViewById<ViewGroup>(Resource.Id.main_content), HelpOverlayDefinitions.LogbookHelpOverlayKey, HelpOverlayDefinitions.EightDayRollingViewOverlayKey);
        }

        private void ShowTimeline()
        {
            FindViewById<MvxListView>(Resource.Id.ElogMainTimelineContainer).ItemsSource = _timeline.MarkersList;
            FindViewById<MvxListView>(Resource.Id.ElogViolationDetails).ItemsSource = _timeline.ViolationMarkersList;
        }

        /// <summary>
        /// The tiles for the change into the current duty status from the one before it.
        /// </summary>
        private void ShowCounters(CountersHaveBeenUpdatedMessage counters)
        {
            var statuses = Mvx.Resolve<ILogbookEntryManager>().RollingList.Where(e => e.EventType.IsDutyStatus()).Select(e => e.EventType).Reverse().ToList();
            var tiles = FindViewById<ViewGroup>(Resource.Id.infoPanel);
            for (var i = 0; i < tiles.ChildCount; i++)
            {
                tiles.GetChildAt(i).Visibility = ViewStates.Gone;
            }

            new InfographicsMapper(Mvx.Resolve<ILogbookRuleManager>(), Mvx.Resolve<ILogbookEntryManager>())
                .MapCountersToInfographics(statuses.FirstOrDefault(LogbookEventType.OffDuty), statuses.Skip(1).FirstOrDefault(LogbookEventType.OffDuty), counters, this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.LogbookActionBar, menu);
#if DEBUG
            MenuInflater.Inflate(Resource.Menu.LogbookActionBarDevMode, menu);
#endif
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.nav_hos_rules:
                    StartActivity(new Intent(this, typeof(HosRulesScreenActivity)));
                    return true;
                case Resource.Id.MenuShowHelpOverlay:
                    Mvx.Resolve<IHelpOverlayManager>().ToggleOverlay();
                    return true;
                case Resource.Id.Tardis:
                    StartActivity(new Intent(this, typeof(TardisView)));
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected override void OnDestroy()
        {
            _countersUpdatedMessageToken.Dispose();
            _timeline.Destroy();
            ViewModel.Destroy();
            _helpOverlay.Leave(HelpOverlayDefinitions.LogbookHelpOverlayKey, HelpOverlayDefinitions.EightDayRollingViewOverlayKey);
            base.OnDestroy();
        }

        private void Show(int id, bool show)
        {
            FindViewById(id).Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SetText(int id, string text)
        {
            FindViewById<TextView>(id).Text = text;
        }

        public bool ShowInfographicDriveTimeRemaining { set { Show(Resource.Id.infoGraphicDriveTimeRemaining, value); } }
        public string InfographicDriveTimeRemainingValue { set { SetText(Resource.Id.infographicDriveTimeRemainingValue, value); } }
        public bool ShowInfographicDriveWarning { set { Show(Resource.Id.infoGraphicDriveWarning, value); } }
        public bool ShowInfographicDutyRemaining { set { Show(Resource.Id.infoGraphicDutyRemaining, value); } }
        public string InfographicDutyRemainingValue { set { SetText(Resource.Id.infographicDutyRemainingValue, value); } }
        public bool ShowInfographicReadyForNewPeriod { set { Show(Resource.Id.infoGraphicReadyForNewPeriod, value); } }
        public bool ShowInfographicResetDrivingLimit { set { Show(Resource.Id.infoGraphicResetDrivingLimit, value); } }
        public string InfographicRestartLabel { set { SetText(Resource.Id.infoGraphicRestartLabel, value); } }
        public bool ShowInfographicRestedFor { set { Show(Resource.Id.infoGraphicRestedFor, value); } }
        public string InfographicRestedForValue { set { SetText(Resource.Id.infographicRestedForValue, value); } }
        public bool ShowInfographicRestRecommended { set { Show(Resource.Id.infoGraphicRestRecommended, value); } }
        public string InfographicRestRecommendedValue { set { SetText(Resource.Id.InfographicRestRecommendedValue, value); } }
        public bool ShowInfographicRestSatisfied { set { Show(Resource.Id.infoGraphicRestSatisfied, value); } }
        public string InfographicRestSatisfiedLabel { set { SetText(Resource.Id.infoGraphicRestSatisfiedLabel, value); } }
        public bool ShowInfographicSplitSleeper { set { Show(Resource.Id.infoGraphicSplitSleeper, value); } }
        public bool ShowInfographicSuggestedEndTime { set { Show(Resource.Id.infoGraphicSuggestedEndTime, value); } }
        public string InfographicSuggestedEndTimeDateValue { set { SetText(Resource.Id.infographicSuggestedEndTimeDateValue, value); } }
        public string InfographicSuggestedEndTimeTimeValue { set { SetText(Resource.Id.infographicSuggestedEndTimeTimeValue, value); } }
        public bool ShowInfographicTimeOnDuty { set { Show(Resource.Id.infoGraphicTimeOnDuty, value); } }
        public string InfographicTimeOnDutyValue { set { SetText(Resource.Id.infographicTimeonDutyValue, value); } }
        public bool ShowInfographicRestart { set { Show(Resource.Id.infoGraphicRestart, value); } }
    }
}
