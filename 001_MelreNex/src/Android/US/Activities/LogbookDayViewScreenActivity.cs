using Android.App;
using Android.OS;
using MelreNex.Android.US.Fragments;
using MelreNex.Core.US.ViewModels;
using MvvmCross.Droid.Views;

namespace MelreNex.Android.US.Activities
{
    /// <summary>
    /// Shows one day of the logbook: the day view fragment, bound to the day's view model.
    /// </summary>
    [Activity(Label = "Logbook day")]
    public class LogbookDayViewScreenActivity : AbstractMvxActivity<LogbookDayViewScreenViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.LogbookDayViewScreen; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = ViewModel.Title;

            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.LogbookDayViewScreenFragment, new LogbookDayViewScreenFragment { ViewModel = ViewModel })
                .Commit();
        }
    }
}
