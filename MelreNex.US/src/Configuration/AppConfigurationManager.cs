/*
 * Holds the server regions the app can talk to and resolves the base server URL for the selected
 * one. SupportedCountries is built once, in the constructor, and holds a single entry.
 * CurrentUrlLookupCode picks an entry by its Code, and BaseServerUrl finds that entry's Url and
 * caches it. Setting the code clears the cache, so the next read looks the URL up again.
 * DataRetentionDays is a settable number that starts at 15. DefaultCountry is the first entry in
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.US.Dialogs;
using MelreNex.US.Device;
using MelreNex.US.Settings;

namespace MelreNex.US.Configuration
{
    public class AppConfigurationManager : IAppConfigurationManager
    {
        public List<CountryData> SupportedCountries { get; }

        /// <summary>
        /// Keep this field behind its property: the setter also empties the URL cache.
        /// </summary>
        private string _currentUrlLookupCode;
        public string CurrentUrlLookupCode
        {
            get
            {
                return _currentUrlLookupCode;
            }
            set
            {
                _currentUrlLookupCode = value;
                // Emptying the cache makes the next BaseServerUrl read use the new code. Without
                // it, the old region's URL would keep being returned.
                _baseServerUrl = string.Empty;
            }
        }

        private string _baseServerUrl;
        public string BaseServerUrl
        {
            get
            {
                // The lookup runs lazily and is cached. If no entry has the current code, for
                // example "XX", finalUrl is null. The cache then stays null, every read searches
                // again, and the property returns null.
                if (string.IsNullOrEmpty(_baseServerUrl))
                {
                    var finalUrl = SupportedCountries.Find(x => x.Code == CurrentUrlLookupCode);
                    _baseServerUrl = finalUrl?.Url;
                }
                
                return _baseServerUrl;
            }
        }

        public int DataRetentionDays { get; set; } = 15;

        /// <summary>
        /// The host can point the server elsewhere (this machine, say) with the app context's
        /// "MelreNex.ServerUrl".
        /// </summary>
        private readonly CountryData _prodCountry = new CountryData("US", "US Prod", AppContext.GetData("MelreNex.ServerUrl") as string ?? "https://depot.example/Driver/");

        /// <summary>
        /// Field initializers run before the constructor body, so _prodCountry is already set when
        /// GetSupportedCountries puts it in the list.
        /// </summary>
        public AppConfigurationManager()
        {
            SupportedCountries = GetSupportedCountries();
        }
        /// <summary>
        /// First() would throw on an empty list. Here the list always holds the one entry, so the
        /// default is the "US" region.
        /// </summary>
        public CountryData DefaultCountry => SupportedCountries.First();

        private List<CountryData> GetSupportedCountries()
        {
            return new List<CountryData>
            {
                _prodCountry
            };
        }
    }

    /// <summary>
    /// Immutable description of one region: a lookup code, a display name and a server base URL.
    /// </summary>
    public class CountryData
    {
        public string Code { get; }
        public string Name { get; }
        public string Url { get; }

        public CountryData(string code, string name, string url)
        {
            Code = code;
            Name = name;
            Url = url;
        }

        /// <summary>
        /// Returns Name, so a CountryData shown directly in a list or picker shows the region's
        /// display name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
