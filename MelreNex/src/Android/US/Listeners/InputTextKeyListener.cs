/*
 * Key listener that swallows the Enter key-down event so the attached view never acts on it; every
 * other key and event passes through.
 */
using Android.Views;
using Java.Lang;
using System;

namespace MelreNex.Android.US.Listeners
{
    public class InputTextKeyListener : Java.Lang.Object, View.IOnKeyListener
    {
        public InputTextKeyListener()
        {
        }

        bool View.IOnKeyListener.OnKey(View v, Keycode k, KeyEvent e)
        {
            if (e.Action == KeyEventActions.Down)
            {
                if (k.Equals(Keycode.Enter))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
