/*
 * Implements IDialogService by turning alert dialogs into tasks. Each public method creates a
 * TaskCompletionSource, passes Show a builder factory and a cancel callback, and returns the task
 * at once. Show builds and shows the dialog on the UI thread of whichever activity is current, so
 * callers may await from any thread. Button handlers and cancellation all use TrySetResult, so the
 * first answer completes the task and any later one is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Text;
using MelreNex.US.Dialogs;
using MelreNex.US.ResourceLookup;
using MvvmCross.Platform;
using Plugin.CurrentActivity;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Dialogs
{
	/// <summary>
	/// Shows the shared code's dialogs over the current activity; each task ends with the
	/// driver's answer.
	/// </summary>
	public class DialogService : IDialogService
	{
		public Task<SelectedItem> ShowSelectionDialogAsync(string title, IEnumerable<string> items)
		{
			var result = new TaskCompletionSource<SelectedItem>();
			// e.Which is the index of the tapped entry in items, so picking the third entry
			// completes the task with SelectedItem(2).
			Show(() => new AlertDialog.Builder(CrossCurrentActivity.Current.Activity)
				.SetTitle(title)
				.SetItems(items.ToArray(), (s, e) => result.TrySetResult(new SelectedItem(e.Which))),
				// A cancelled dialog picks nothing.
				() => result.TrySetResult(new SelectedItem(-1)));
			return result.Task;
		}

		public async Task ShowOkDialogAsync(string title, string message, bool messageIsHtml = false)
		{
			await ShowDialogAsync(title, message, Mvx.Resolve<IStringResources>().Ok, messageIsHtml: messageIsHtml);
		}

		public async Task<bool> ShowConfirmationDialogAsync(string title, string message)
		{
			var strings = Mvx.Resolve<IStringResources>();
			// Yes maps to Positive. No, or cancelling, which answers Negative, yields false.
			return await ShowDialogAsync(title, message, strings.Yes, strings.No) == DialogResult.Positive;
		}

		/// <summary>
		/// Only the buttons given a text are shown; Back cancels the dialog.
		/// </summary>
		public Task<DialogResult> ShowDialogAsync(string title, string message, string positive = null, string negative = null, string neutral = null, bool messageIsHtml = false, bool cancelOnTouchOutside = true)
		{
			var result = new TaskCompletionSource<DialogResult>();
			Show(() =>
			{
				// An HTML message is parsed and then passed on as its plain text.
				var builder = new AlertDialog.Builder(CrossCurrentActivity.Current.Activity)
					.SetTitle(title)
					.SetMessage(messageIsHtml ? Html.FromHtml(message).ToString() : message);
				if (positive != null)
					builder.SetPositiveButton(positive, (s, e) => result.TrySetResult(DialogResult.Positive));
				if (negative != null)
					builder.SetNegativeButton(negative, (s, e) => result.TrySetResult(DialogResult.Negative));
				if (neutral != null)
					builder.SetNeutralButton(neutral, (s, e) => result.TrySetResult(DialogResult.Neutral));
				return builder;
			},
			// A cancelled dialog answers as its negative button would.
			() => result.TrySetResult(DialogResult.Negative));
			return result.Task;
		}

		private static void Show(System.Func<AlertDialog.Builder> build, System.Action cancelled)
		{
			// The cancel handler is attached to the dialog that Show returns, after it is
			// displayed.
			CrossCurrentActivity.Current.Activity.RunOnUiThread(() => build().Show().CancelEvent += (s, e) => cancelled());
		}
	}
}
