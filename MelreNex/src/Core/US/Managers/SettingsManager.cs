using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.US.Association;
using MvvmCross.Platform;
using Newtonsoft.Json;
using PluginSettings = Plugin.Settings.Abstractions.ISettings;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The device settings that the fleet's server gives, kept as JSON in the settings plug-in;
    /// screens showing them listen for changes.
    /// </summary>
    public class SettingsManager : ISettingsManager
    {
        internal const string KeyDeviceSettings = "device_settings";

        private readonly PluginSettings _settings;
        private readonly IAppSettingsManager _appSettingsManager;

        public static event EventHandler OnSettingsChanged;

        public SettingsManager()
            : this(Mvx.Resolve<PluginSettings>(), Mvx.Resolve<IAppSettingsManager>())
        {
        }

        public SettingsManager(PluginSettings settings, IAppSettingsManager appSettingsManager)
        {
            _settings = settings;
            _appSettingsManager = appSettingsManager;
        }

        /// <summary>
        /// Settings not yet fetched are asked of the server, off the calling thread, which may be a
        /// main thread that the answer would need; none while the server cannot be reached.
        /// </summary>
        public IList<QuickMessageModel> GetAllQuickMessages()
        {
            var json = _settings.GetValueOrDefault<string>(KeyDeviceSettings, null);
            if (json != null)
            {
                return JsonConvert.DeserializeObject<SettingsModel>(json).QuickMessages;
            }

            var result = Task.Run(() => Mvx.Resolve<IWebServiceManager>().UpdateSettings()).Result;
            if (!result.WebServiceResult.Success)
            {
                return new List<QuickMessageModel>();
            }
            SaveSettings(result.Data);
            return result.Data.QuickMessages;
        }

        public void SaveSettings(SettingsModel settings)
        {
            _settings.AddOrUpdateValue(KeyDeviceSettings, JsonConvert.SerializeObject(settings));
            _appSettingsManager.SaveLogbookRegistrationNumber(settings.LogbookRegistrationNumber);
            // The device's name in the fleet, which the device panel shows with its pairing, and
            // the carrier's address, which the logbook shows.
            var association = Mvx.Resolve<IAssociationManager>().GetActiveAssociation();
            if (association != null)
            {
                association.FriendlyName = settings.FriendlyName;
                association.OrganisationAddress = settings.OrganisationAddress;
                Mvx.Resolve<IDatabaseManager>().SaveItem(association);
            }
            OnSettingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
