/*
 * Hosts the numeric pad layout and can blank the forgot-PIN key's label.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

namespace MelreNex.Android.US.Fragments
{
    public class NumericPadFragment : BaseFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.NumericPad_Layout, container, false);
        }

        public override void OnDetach()
        {
            base.OnDetach();
        }

        /// <summary>
        /// Only the label is cleared and the button itself is left unchanged. Because it reads
        /// View, it works only after OnCreateView has run.
        /// </summary>
        public void disableForgotPinKey()
        {
            Button forgotPinKeyBtn = View.FindViewById<Button>(Resource.Id.forgotpin_key);
            forgotPinKeyBtn.Text = string.Empty;
        }
    }
}
