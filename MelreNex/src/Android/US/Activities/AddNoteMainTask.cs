/*
 * Saves a logbook note off the UI thread and reports the outcome to the note-adding screen.
 * OnPreExecute disables the save button. DoInBackground saves the note through the resolved note
 * manager and writes the returned ID back onto the note object. OnPostExecute re-enables the
 * button, then either closes the screen with an OK result or shows a failure toast.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Logbook;
using MvvmCross.Platform;
using System;

namespace MelreNex.Android.US.Activities
{
	public class AddNoteMainTask : global::Android.OS.AsyncTask
	{
		private readonly LogbookAddNoteScreenActivity _activity;
		private readonly LogbookNote _noteToAdd;
		private readonly Button _saveButton;
		public AddNoteMainTask(LogbookAddNoteScreenActivity activity, Button saveButton, LogbookNote noteToAdd)
		{
			_activity = activity;
			_noteToAdd = noteToAdd;
			_saveButton = saveButton;
		}

		protected override void OnPreExecute()
		{
			base.OnPreExecute();
			_saveButton.Enabled = false;
		}

		protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
		{
			try
			{
				var id = Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(_noteToAdd.LogId, _noteToAdd.Note, _noteToAdd.NoteType);
				_noteToAdd.ID = id;
				return new AddNoteTaskResponse(true); ;
			}
			catch (Exception ex)
			{
				return new AddNoteTaskResponse(false);
			}
		}

		protected override void OnPostExecute(Java.Lang.Object param)
		{
			// AsyncTask hands results across as Java objects, so the response type derives from
			// Java.Lang.Object and is cast back here.
			var response = (AddNoteTaskResponse)param;
			_saveButton.Enabled = true;
			if (response.Success)
			{
				_activity.SetResult(Result.Ok, null);
				_activity.Finish();
			}
			else
			{
				global::Android.Widget.Toast.MakeText(_activity, "Failed to add a note.", ToastLength.Long).Show();
			}
		}
	}

	public class AddNoteTaskResponse : Java.Lang.Object
	{
		public AddNoteTaskResponse(bool result)
		{
			Success = result;
		}
		public bool Success { get; }
	}
}
