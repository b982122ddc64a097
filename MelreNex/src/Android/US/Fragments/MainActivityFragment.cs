/*
 * Base for fragments that need their host activity: it stores the attaching context, cast to
 * MainActivity, before the base attach runs.
 */
using Android.Content;
using MelreNex.Android.US.Activities;

namespace MelreNex.Android.US.Fragments
{
    public abstract class MainActivityFragment : BaseFragment
    {
        public MainActivity MainActivity;

        public override void OnAttach(Context context)
        {
            MainActivity = (MainActivity) context;
            base.OnAttach(context);
        }
    }
}
