/*
 * Shows and hides a single indeterminate progress dialog on the current activity, running both
 * operations on the UI thread. Showing first dismisses any dialog still held, so at most one is
 * tracked in the field. Hiding when no dialog is open does nothing.
 */
using Android.App;
using MelreNex.US;
using Plugin.CurrentActivity;

namespace MelreNex.Android.US
{
    public class ProgressDialogService : IProgressDialogService
    {
        private ProgressDialog _progressDialog;

        public void ShowProgressDialog(string title, string message)
        {
            CrossCurrentActivity.Current.Activity.RunOnUiThread(() =>
            {
                HideProgressDialogNoThreadCheck();

                _progressDialog = ProgressDialog.Show(CrossCurrentActivity.Current.Activity, title, message, true);
            });
        }

        public void HideProgressDialog()
        {
            CrossCurrentActivity.Current.Activity.RunOnUiThread(() =>
            {
                HideProgressDialogNoThreadCheck();
            });
        }

        private void HideProgressDialogNoThreadCheck()
        {
            if (_progressDialog != null)
            {
                _progressDialog.Dismiss();
                _progressDialog = null;
            }
        }
    }
}
