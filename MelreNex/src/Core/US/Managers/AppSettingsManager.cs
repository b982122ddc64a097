/*
 * Keeps the app's settings in two stores: the database settings row, read and written through
 * IDatabaseManager, and key-value entries in the settings plug-in. Each database change runs on a
 * thread-pool task that reads the current row, applies one change and saves the whole row back, so
 * every change is a read-modify-write of the full row. Offline mode is held only in memory, and it
 * is also reported whenever the plug-in's demo-driver flag is set.
 */
using System;
using MvvmCross.Platform;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using PluginSettings = Plugin.Settings.Abstractions.ISettings;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The app's settings row in the database (driver, vehicle, app version), plus the demo-driver
    /// mode and logbook registration kept in the settings plug-in.
    /// </summary>
    public class AppSettingsManager : IAppSettingsManager
    {
        /// <summary>
        /// These are the plug-in keys; renaming one leaves values stored under the old key unread.
        /// </summary>
        internal const string KeyIsInDemoDriverMode = "is_in_demo_driver_mode";
        internal const string KeyLogbookRegistrationNumber = "logbook_registration_number";

        private readonly IDatabaseManager _databaseManager;
        private readonly PluginSettings _settings;

        /// <summary>
        /// Resolves both stores from the Mvx container, so they must be registered before this
        /// runs; the other constructor takes them directly.
        /// </summary>
        public AppSettingsManager()
            : this(Mvx.Resolve<IDatabaseManager>(), Mvx.Resolve<PluginSettings>())
        {
        }

        public AppSettingsManager(IDatabaseManager databaseManager, PluginSettings settings)
        {
            _databaseManager = databaseManager;
            _settings = settings;
        }

        private bool _isInOfflineMode;

        /// <summary>
        /// A demo driver's app works without the server, as in offline mode.
        /// </summary>
        public bool IsInOfflineMode
        {
            // Setting false does not leave offline mode while the demo-driver flag is on.
            get { return _isInOfflineMode || GetIsInDemoDriverMode(); }
            set { _isInOfflineMode = value; }
        }

        public Task<AppSettingsModel> GetAppSettingsAsync()
        {
            return Task.Run(() => GetAppSettings());
        }

        public AppSettingsModel GetAppSettings()
        {
            return _databaseManager.GetAppSettings();
        }

        public Task SavePreviousAppVersionNumberAsync(string appVersion)
        {
            return UpdateAsync(s => s.PreviousAppVersion = appVersion);
        }

        public Task SaveDriverDepotIdAsync(long driverDepotId)
        {
            return UpdateAsync(s => s.DriverDepotId = driverDepotId);
        }

        public void SaveLogbookRegistrationNumber(string logbookRegistrationNumber)
        {
            // This is the only save here that is written synchronously.
            _settings.AddOrUpdateValue(KeyLogbookRegistrationNumber, logbookRegistrationNumber);
        }

        public Task SaveIsInDemoDriverModeAsync(bool isInDemoDriverMode)
        {
            return Task.Run(() => _settings.AddOrUpdateValue(KeyIsInDemoDriverMode, isInDemoDriverMode));
        }

        public bool GetIsInDemoDriverMode()
        {
            return _settings.GetValueOrDefault(KeyIsInDemoDriverMode, false);
        }

        public Task SaveVehicleIdAsync(long vehicleId)
        {
            return UpdateAsync(s => s.VehicleId = vehicleId);
        }

        public Task SaveUnknownVehicleAsync(string rego, double odo)
        {
            return UpdateAsync(s =>
            {
                s.VehicleId = 0;
                s.UnknownVehicleRego = rego;
                s.UnknownVehicleOdo = odo;
            });
        }

        public Task ClearCurrentDriverAsync()
        {
            // Zero is the depot id stored when no driver is current.
            return UpdateAsync(s => s.DriverDepotId = 0);
        }

        public Task ClearVehicleDataAsync()
        {
            return UpdateAsync(s =>
            {
                s.VehicleId = 0;
                s.UnknownVehicleRego = null;
                s.UnknownVehicleOdo = 0;
            });
        }

        /// <summary>
        /// Each task reads the row afresh and saves it whole, so a caller that needs one change to
        /// see another should await the first task before starting the next.
        /// </summary>
        private Task UpdateAsync(Action<AppSettingsModel> change)
        {
            return Task.Run(() =>
            {
                var settings = _databaseManager.GetAppSettings();
                change(settings);
                _databaseManager.SaveItem(settings);
            });
        }
    }
}
