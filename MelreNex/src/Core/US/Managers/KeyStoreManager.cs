using MelreNex.US.KeyStore;
using PluginSettings = Plugin.Settings.Abstractions.ISettings;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// Keeps the device's secrets (pairing passphrase, driver pin) in their own settings file,
    /// apart from the app's settings.
    /// </summary>
    public class KeyStoreManager : IKeyStoreManager
    {
        internal const string KeyStoreFileName = "keystore";

        private readonly PluginSettings _settings;

        public KeyStoreManager(PluginSettings settings)
        {
            _settings = settings;
        }

        public bool InsertKeyValue(string key, string value)
        {
            return _settings.AddOrUpdateValue(key, value, KeyStoreFileName);
        }

        /// <summary>
        /// The default for a key never stored or deleted.
        /// </summary>
        public string GetValue(string key, string defaultValue)
        {
            return _settings.GetValueOrDefault<string>(key, null, KeyStoreFileName) ?? defaultValue;
        }

        public bool DeleteKey(string key)
        {
            return _settings.AddOrUpdateValue<string>(key, null, KeyStoreFileName);
        }
    }
}
