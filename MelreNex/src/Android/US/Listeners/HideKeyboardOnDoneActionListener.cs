/*
 * Editor action listener that hides the soft keyboard when the user presses Done, using the window
 * token of the view given at construction.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using TextView = Android.Widget.TextView;

namespace MelreNex.Android.US.Listeners
{
	public class HideKeyboardOnDoneActionListener : Object, TextView.IOnEditorActionListener
	{
		private readonly Context context;
		private readonly View view;

		public HideKeyboardOnDoneActionListener(Context context, View view)
		{
			this.context = context;
			this.view = view;
		}

		public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
		{
			if (actionId == ImeAction.Done)
			{
				var imm = (InputMethodManager) context.GetSystemService(Context.InputMethodService);
				imm.HideSoftInputFromWindow(view.WindowToken, 0);
				// Consuming Done stops the editor's own Done handling.
				return true;
			}
			// Other actions return false, so the editor still applies its default handling.
			return false;
		}
	}
}
