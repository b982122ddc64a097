/*
 * Contract for modal dialogs: picking from a list, showing a message, asking yes or no, and a
 * general dialog with up to three optional button labels. Each call returns a Task that carries
 * the user's choice where there is one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.US.Driver;
using MelreNex.US.ResourceLookup;
using MelreNex.US.Rulesets;

namespace MelreNex.US.Dialogs
{
    public interface IDialogService
    {
        Task<SelectedItem> ShowSelectionDialogAsync(string title, IEnumerable<string> items);
        Task ShowOkDialogAsync(string title, string message, bool messageIsHtml = false);
        Task<bool> ShowConfirmationDialogAsync(string title, string message);
        Task<DialogResult> ShowDialogAsync(string title, string message, string positive = null, string negative = null, string neutral = null, bool messageIsHtml = false, bool cancelOnTouchOutside = true);
    }
}
