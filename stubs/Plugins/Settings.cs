// Stand-in for Plugin.Settings (Xam.Plugins.Settings): CrossSettings.Current keeps each value
// in a JSON file, settings.json, in the app's data folder (AppContext data
// "MelreNex.DataFolder", else appdata/ under the working folder).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default(T), string fileName = null);

        bool AddOrUpdateValue<T>(string key, T value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> _current = new Lazy<ISettings>(() => new SettingsFile());

        public static ISettings Current => _current.Value;

        private class SettingsFile : ISettings
        {
            private readonly object _lock = new object();

            private static string FilePath(string fileName)
            {
                var folder = AppContext.GetData("MelreNex.DataFolder") as string
                    ?? Path.Combine(Environment.CurrentDirectory, "appdata");
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, (fileName ?? "settings") + ".json");
            }

            public T GetValueOrDefault<T>(string key, T defaultValue = default(T), string fileName = null)
            {
                lock (_lock)
                {
                    var values = Read(fileName);
                    // Stored tokens go through Json.NET's ToObject, so a value saved as another
                    // type is converted or throws rather than giving the default.
                    return values.TryGetValue(key, out var token) ? token.ToObject<T>() : defaultValue;
                }
            }

            public bool AddOrUpdateValue<T>(string key, T value, string fileName = null)
            {
                lock (_lock)
                {
                    var values = Read(fileName);
                    values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                    File.WriteAllText(FilePath(fileName), JsonConvert.SerializeObject(values, Formatting.Indented));
                    return true;
                }
            }

            private static Dictionary<string, JToken> Read(string fileName)
            {
                var path = FilePath(fileName);
                return File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(path))
                    : new Dictionary<string, JToken>();
            }
        }
    }
}
