/*
 * Lets callers show a progress dialog using string resource ids or literal text, then hide it
 * again.
 */
namespace MelreNex.Android.US.Activities
{
	public interface IBaseProgressActivity
	{
		/// <summary>
		/// Shows the progress dialog.
		/// </summary>
		void ShowProgressDialog();
		void ShowProgressDialog(int messageStringRes);
		void ShowProgressDialog(int titleStringRes, int messageStringRes);

		void ShowProgressDialog(string messageStringRes);
		void ShowProgressDialog(string title, string message);

		void HideProgressDialog();
	}
}
