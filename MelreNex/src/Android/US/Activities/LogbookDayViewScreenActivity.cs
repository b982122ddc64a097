/*
 * Sets the title from the view model and puts a day view fragment into the screen's container. It
 * then enters the help overlay over that container, and leaves the overlay under the same key when
 * the screen is destroyed.
 */
using Android.App;
using Android.OS;
using Android.Views;
using MelreNex.Android.US.HelpOverlay;
using MelreNex.Android.US.Fragments;
using MelreNex.Core.US.ViewModels;

namespace MelreNex.Android.US.Activities
{
    /// <summary>
    /// Shows one day of the logbook: the day view fragment, bound to the day's view model.
    /// </summary>
    [Activity(Label = "Logbook day")]
    public class LogbookDayViewScreenActivity : AbstractMvxActivity<LogbookDayViewScreenViewModel>
    {
        private HelpOverlayLayout _helpOverlay;

        protected override int LayoutResource { get { return Resource.Layout.LogbookDayViewScreen; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = ViewModel.Title;

            // The fragment gets this activity's own ViewModel instance, so the screen and the
            // fragment share one view model.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.LogbookDayViewScreenFragment, new LogbookDayViewScreenFragment { ViewModel = ViewModel })
                .Commit();
            // Kept in a field so that OnDestroy can leave the overlay that this call entered.
            _helpOverlay = HelpOverlayLayout.Enter(this, FindViewById<ViewGroup>(Resource.Id.LogbookDayViewScreenFragment), HelpOverlayDefinitions.DayViewOverlayKey);
        }

        protected override void OnDestroy()
        {
            // The overlay is left before base.OnDestroy runs.
            _helpOverlay.Leave(HelpOverlayDefinitions.DayViewOverlayKey);
            base.OnDestroy();
        }
    }
}
