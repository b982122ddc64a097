using Android.App;
using MelreNex.Core.US.ViewModels;

namespace MelreNex.Android.US.Activities
{
    /// <summary>
    /// The errors that kept the day's staged edits from being saved.
    /// </summary>
    [Activity(Label = "Errors")]
    public class LogbookManualEntryErrorsView : AbstractMvxActivity<LogbookManualEntryErrorsViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.LogbookManualEntryErrorsScreen; } }
    }
}
