/*
 * Collects a text note of at most 60 characters for the logbook entry whose id arrives in the
 * intent, and hands it to AddNoteMainTask. A counter shows how many characters remain. Cancel
 * returns a Canceled result, and a blank note only clears the field.
 */
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using MelreNex.US.Logging;
using MelreNex.US.Logbook;

namespace MelreNex.Android.US.Activities
{
    [Activity(Label = "Add Note", Theme = "@style/eroadinputdialog", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LogbookAddNoteScreenActivity : AbstractActivity
    {
        public const string IntentParamEntryId = "entry_id";
        private string _entryId;


        protected override int LayoutResource { get { return Resource.Layout.LogbookAddNoteScreen; } }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            Logger.LogMessage("Starting Add Note Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogbookAddNoteScreen");
            SetFinishOnTouchOutside(false);

            FindViewById<global::Android.Widget.TextView>(Resource.Id.addNoteTitle).Text = string.Format("Add {0}", GetString(Resource.String.str_logbook_note));

            var wordCountTextView = FindViewById<global::Android.Widget.TextView>(Resource.Id.addNoteWordCount);
            var noteTextView = FindViewById<global::Android.Widget.TextView>(Resource.Id.addNoteText);
            // The counter starts at the full limit of 60; it counts characters left, not words.
            wordCountTextView.Text = $"{60}";

            noteTextView.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(60) });
            noteTextView.AfterTextChanged += (sender, e) =>
            {
                // Example: after 15 characters the counter reads 45, and clearing the field puts
                // it back at 60.
                wordCountTextView.Text = $"{60 - noteTextView.Text.Length}";
            };


            var cancelButton = FindViewById<global::Android.Widget.Button>(Resource.Id.addNoteCancelButton);
            cancelButton.Click += (sender, e) => {
                SetResult(global::Android.App.Result.Canceled);
                Finish();
            };


            // Null if the caller passed no entry id; it goes into LogbookNote unchanged.
            _entryId = Intent.GetStringExtra(IntentParamEntryId);

            var addButton = FindViewById<global::Android.Widget.Button>(Resource.Id.addNoteSubmitButton);
            addButton.Text = string.Format("Add {0}", GetString(Resource.String.str_logbook_note));
            addButton.Click += (sender, e) =>
            {


                var noteText = noteTextView.Text.Trim();
                // The check uses the trimmed text, so input made only of spaces never creates a
                // note.
                if (!string.IsNullOrWhiteSpace(noteText))
                {
					// The location is fixed at 0.0, 0.0 for every note.
					double lat = 0.0;
					double lon = 0.0;
                    var logbookNote = new LogbookNote(_entryId, noteTextView.Text, lat, lon,
                        LogbookNoteType.Text);

					new AddNoteMainTask(this, addButton, logbookNote).Execute();
                }
                else
                {
                    // Clearing the field also resets the counter through the AfterTextChanged
                    // handler.
                    noteTextView.Text = string.Empty;
                }


            };
        }
    }
}
