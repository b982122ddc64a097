namespace MelreNex.US
{
    /// <summary>
    /// Service that provides for native implementation of Progress Dialogs
    /// </summary>
    public interface IProgressDialogService
    {
        /// <summary>
        /// Each show is expected to be paired with HideProgressDialog.
        /// </summary>
        void ShowProgressDialog(string title, string message);
        void HideProgressDialog();
    }
}
