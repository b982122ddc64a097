/*
 * Editor action listener that makes the keyboard's Done key act like tapping the given submit
 * button, by calling PerformClick and consuming the action. Other actions return false and keep
 * their default handling.
 */
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using TextView = Android.Widget.TextView;

namespace MelreNex.Android.US.Listeners
{
    public class SubmitOnDoneActionListener : Object, TextView.IOnEditorActionListener
    {
        private readonly Button submitButton;

        public SubmitOnDoneActionListener(Button submitButton)
        {
            this.submitButton = submitButton;
        }

        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Done)
            {
                submitButton.PerformClick();
                return true;
            }
            return false;
        }
    }
}
