/*
 * String key-value storage with insert, lookup with a fallback value, and delete, plus fixed key
 * names.
 */
namespace MelreNex.US.KeyStore
{
    public interface IKeyStoreManager
    {
        bool InsertKeyValue(string key, string value);
        string GetValue(string key, string defaultValue);
        bool DeleteKey(string key);
    }

    /// <summary>
    /// Changing either constant would stop it matching entries stored under the old key.
    /// </summary>
    public static class Keys
    {
        public const string KeyPassphrase = "com.garroto.driver.passphrase";
        public const string KeyDriverPin = "com.garroto.driver.driverPin";
    }
}
