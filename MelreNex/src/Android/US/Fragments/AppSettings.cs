/*
 * Loads the preference screen from the app_settings XML resource when the fragment is created.
 */
using Android.OS;
using Android.Preferences;

namespace MelreNex.Android.US.Fragments
{
    public class AppSettings : PreferenceFragment
    {
        public override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            AddPreferencesFromResource (Resource.Xml.app_settings);
        }
    }
}
