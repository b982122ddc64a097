/*
 * The three outcomes of a dialog: positive, negative or neutral.
 */
namespace MelreNex.US.Dialogs
{
    public enum DialogResult
    {
        Positive,
        Negative,
        Neutral
    }
}
