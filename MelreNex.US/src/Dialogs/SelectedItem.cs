namespace MelreNex.US.Dialogs
{
    /// <summary>
    /// The pick of a selection dialog: the index of the item, negative when it was cancelled.
    /// </summary>
    public class SelectedItem
    {
        public SelectedItem(int selectedItemId)
        {
            SelectedItemId = selectedItemId;
        }

        public int SelectedItemId { get; }
    }
}
