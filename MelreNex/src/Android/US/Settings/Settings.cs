/*
 * Stores the country code and a Tardis date-time string in the app's private shared preferences,
 * named after the package. Each get or set reopens the preferences. Reads fall back to "US" and
 * "NotSet" when the key was never written. Writes use Apply, which updates memory at once and
 * writes to disk in the background.
 */
using MelreNex.US.Settings;
using Android.App;
using Android.Content;
using MelreNex.Core.US;

namespace MelreNex.Android.US.Settings
{
    public class Settings : ISettings
    {
        private const string CountryCodeKey = "GARROTODriver.CountryCodeKey";
        private const string DefaultCountryCode = "US";
        
        private const string TardisDateTimeKey = "GARROTODriver.TardisDateTimeKey";

        /// <summary>
        /// Exposed publicly and also used as the read fallback, so a stored value equal to it reads
        /// the same as no value at all.
        /// </summary>
        public string DefaultTardisDateTime { get; } = "NotSet";

        public string CountryCode
        {
            get
            {
                var pref = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private);
                return pref.GetString(CountryCodeKey, DefaultCountryCode);
            }
            set
            {
                var pref = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private);
                var prefEditor = pref.Edit();
                prefEditor.PutString(CountryCodeKey, value);
                prefEditor.Apply();
            }
        }

        public string TardisDateTime
        {
            get
            {
                var pref = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private);
                return pref.GetString(TardisDateTimeKey, DefaultTardisDateTime);
            }
            set
            {
                var pref = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private);
                var prefEditor = pref.Edit();
                prefEditor.PutString(TardisDateTimeKey, value);
                prefEditor.Apply();
            }
        }
    }
}
