/*
 * Keeps the drivers stored on the device and tracks the signed-in one in CurrentDriver. Every save
 * is matched to an existing row by depot id: a driver or settings model with ID 0 takes the stored
 * row's ID before SaveItem. Login asks the depot first, and only a successful answer updates the
 * local driver's last login time, CurrentDriver and the saved depot id. Logout clears local state
 * first and then, if asked, tells the depot. IWebServiceManager is resolved from Mvx at each call,
 * not injected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Platform;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The drivers stored on the device and the signed-in one; login and logout are told to the
    /// depot through IWebServiceManager.
    /// </summary>
    public class DriverManager : IDriverManager
    {
        /// <summary>
        /// The database holds drivers, their settings rows and the logbook rows checked for sync
        /// errors; app settings keep the signed-in driver's depot id; the time manager stamps
        /// logins.
        /// </summary>
        private readonly IDatabaseManager _databaseManager;
        private readonly IAppSettingsManager _appSettingsManager;
        private readonly ITimeManager _timeManager;

        public DriverManager(IDatabaseManager databaseManager, IAppSettingsManager appSettingsManager, ITimeManager timeManager)
        {
            _databaseManager = databaseManager;
            _appSettingsManager = appSettingsManager;
            _timeManager = timeManager;
        }

        public IDriverModel CurrentDriver { get; set; }

        /// <summary>
        /// Stores the driver without the pin, over the stored row of the same depot driver.
        /// </summary>
        public DriverModel SaveAndClearDriverPin(DriverModel driverModel)
        {
            // The pin is cleared on the caller's own object, so the returned instance and any
            // other reference to it lose the pin as well.
            driverModel.Pin = null;
            SaveDriver(driverModel);
            return driverModel;
        }

        public IDriverModel GetDriverByLicenseNo(string licenseNo)
        {
            // This is a linear scan of every local driver; if licence numbers repeat, the first
            // match wins, and it returns null when none match.
            return GetAllLocalDrivers().FirstOrDefault(d => d.LicenseNo == licenseNo);
        }

        public DriverSettingsModel SaveOrUpdateDriverSettingsModel(DriverSettingsModel driverSettingsModel)
        {
            var stored = GetDriverSettingsModel(driverSettingsModel.DriverId);
            // A model whose ID is already nonzero keeps it; only ID 0 takes the ID of the stored
            // row with the same DriverId, so SaveItem writes over that row.
            if (stored != null && driverSettingsModel.ID == 0)
            {
                driverSettingsModel.ID = stored.ID;
            }

            _databaseManager.SaveItem(driverSettingsModel);
            return driverSettingsModel;
        }

        public DriverSettingsModel GetDriverSettingsModel(long driverId)
        {
            return _databaseManager.GetAllItems<DriverSettingsModel>().FirstOrDefault(s => s.DriverId == driverId);
        }

        public IDriverModel GetDriverByDepotId(long depotId)
        {
            return _databaseManager.GetDriverByDepotId(depotId);
        }

        public IDriverModel GetDriverByName(string firstName, string lastName)
        {
            // Both names must match exactly, case included.
            return GetAllLocalDrivers().FirstOrDefault(d => d.FirstName == firstName && d.LastName == lastName);
        }

        public IList<DriverModel> GetAllLocalDrivers()
        {
            return _databaseManager.GetAllItems<DriverModel>().ToList();
        }

        public int CountUsers()
        {
            return _databaseManager.CountItemsInTable<DriverModel>();
        }

        public void DeleteUsersAll()
        {
            _databaseManager.DeleteAllRows<DriverModel>();
        }

        public int SaveDriver(IDriverModel driver)
        {
            // Only a driver with a DepotId can be matched. For example, a downloaded driver with
            // DepotId 42 and ID 0 gets the ID of the stored row for depot driver 42.
            var stored = driver.DepotId.HasValue ? _databaseManager.GetDriverByDepotId(driver.DepotId.Value) : null;
            if (stored != null && driver.ID == 0)
            {
                driver.ID = stored.ID;
            }

            return _databaseManager.SaveItem(driver);
        }

        /// <summary>
        /// Downloads the organisation's drivers and stores them; for organisation "A1" the query is
        /// "orgId=A1", as for its vehicles.
        /// </summary>
        public WebServiceResultModel GetRemoteDrivers(string commonOrgId, string passphrase)
        {
            var result = Mvx.Resolve<IWebServiceManager>().GetDrivers($"orgId={commonOrgId}");
            // On failure nothing is stored and the failed result is returned. On success each
            // downloaded driver is stored without its pin.
            if (result.WebServiceResult.Success)
            {
                foreach (var driver in result.DataSet)
                {
                    SaveAndClearDriverPin(driver);
                }
            }

            return result.WebServiceResult;
        }

        public List<long?> GetDriverIdsWithDataFailedToSync()
        {
            // Driver ids from entries and violations marked SyncError are merged and
            // de-duplicated; a null id appears once if any such row has no driver.
            return _databaseManager.GetAllItems<LogbookEntry>().Where(e => e.SyncStatus == SyncStatus.SyncError)
                .Select(e => e.Driver)
                .Concat(_databaseManager.GetAllItems<LogbookViolation>().Where(v => v.SyncStatus == SyncStatus.SyncError).Select(v => v.Driver))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Signs the current driver out of the device, and out of the depot when asked.
        /// </summary>
        public async Task LogoutAsync(bool logoutFromDepot)
        {
            var driver = CurrentDriver;
            // CurrentDriver is cleared and the settings are cleared before the depot call, so the
            // device is signed out even if that call fails.
            CurrentDriver = null;
            await _appSettingsManager.ClearCurrentDriverAsync();
            // The depot is told only when asked and when the driver had a DepotId.
            if (logoutFromDepot && driver?.DepotId != null)
            {
                await Mvx.Resolve<IWebServiceManager>().LogbookDriverLoginLogoutAsync(driver.DepotId.Value, LogbookEventType.Logout);
            }
        }

        public async Task<WebServiceResultDataModel<DriverLoginResponse>> DriverLoginAsync(long driverId, bool isForceLogin = false)
        {
            // driverId is a depot id here: it is looked up with GetDriverByDepotId and saved as
            // the depot id.
            var result = await Mvx.Resolve<IWebServiceManager>().LogbookDriverLoginLogoutAsync(driverId, LogbookEventType.Login, isForceLogin);
            // All three checks must pass: a Success status, a non-null Data and Data's own Success
            // flag. Otherwise nothing local changes and the result is returned as it came.
            if (result.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Success && result.Data != null && result.Data.Success)
            {
                var driver = GetDriverByDepotId(driverId);
                if (driver != null)
                {
                    driver.LastLoginTimeStamp = _timeManager.CurrentDateTimeUtc;
                    SaveDriver(driver);
                }

                // CurrentDriver takes the lookup result, so it is null when no local row has this
                // depot id, while the depot id is still saved.
                CurrentDriver = driver;
                await _appSettingsManager.SaveDriverDepotIdAsync(driverId);
            }

            return result;
        }

        public Task<WebServiceResultDataModel<DriverLoginResponse>> CheckIfDriverLoggedInToAnyDeviceAsync(long driverId)
        {
            return Mvx.Resolve<IWebServiceManager>().CheckIfDriverLoggedInToAnyDeviceAsync(driverId);
        }
    }
}
