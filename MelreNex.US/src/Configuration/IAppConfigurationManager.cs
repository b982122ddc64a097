/*
 * Settings that pick the server region, expose the regions and resolved base URL, and hold data
 * retention days.
 */
using System.Collections.Generic;

namespace MelreNex.US.Configuration
{
    public interface IAppConfigurationManager
    {
        string CurrentUrlLookupCode { get; set; }

        List<CountryData> SupportedCountries { get; }

        CountryData DefaultCountry { get; }

        string BaseServerUrl { get; }

        int DataRetentionDays { get; set; }
    }
}
