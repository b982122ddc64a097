using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MelreNex.Core.US.ViewModels;

namespace MelreNex.Android.US.Activities
{
    /// <summary>
    /// Adds an entry to a day or edits one: duty status, time, location, odometers and remarks,
    /// with their errors; a note can also be added to the entry on its own.
    /// </summary>
    [Activity(Label = "Logbook entry")]
    public class EditLogbookEntryView : AbstractMvxActivity<EditLogbookEntryViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.EditLogbookEntryScreen; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            FindViewById<Button>(Resource.Id.ElogNoteAddButton).Click += (s, e) =>
            {
                if (ViewModel.AssociatedLogbookSegment != null)
                {
                    StartActivity(new Intent(this, typeof(LogbookAddNoteScreenActivity))
                        .PutExtra(LogbookAddNoteScreenActivity.IntentParamEntryId, ViewModel.AssociatedLogbookSegment.ID));
                }
            };
        }
    }
}
