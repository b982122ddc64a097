/*
 * Handles driver records and login. The manager keeps a settable current driver, looks drivers up
 * locally by licence, depot id or name, saves and bulk-deletes them, and stores settings for each
 * driver. It also fetches drivers from the remote service and logs in and out asynchronously.
 * IDriverModel is the record these calls exchange; it extends the auto-increment base model with
 * identity, depot links, PIN, demo-driver and login fields.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.US.BaseModels;
using MelreNex.US.Http;
using Newtonsoft.Json;

namespace MelreNex.US.Driver
{
    public interface IDriverManager
    {
        IDriverModel CurrentDriver { get; set; }
        /// <summary>
        /// Takes and returns the concrete DriverModel, while most lookups return the IDriverModel
        /// interface.
        /// </summary>
        DriverModel SaveAndClearDriverPin(DriverModel driverModel);
        IDriverModel GetDriverByLicenseNo(string licenseNo);

        DriverSettingsModel SaveOrUpdateDriverSettingsModel(DriverSettingsModel driverSettingsModel);

        DriverSettingsModel GetDriverSettingsModel(long driverId);
        IDriverModel GetDriverByDepotId(long depotId);
        IDriverModel GetDriverByName(string firstName, string lastName);
        IList<DriverModel> GetAllLocalDrivers();
        int CountUsers();
        void DeleteUsersAll();
        int SaveDriver(IDriverModel driver);
        WebServiceResultModel GetRemoteDrivers(string commonOrgId, string passphrase);
        List<long?> GetDriverIdsWithDataFailedToSync();
        Task LogoutAsync(bool logoutFromDepot);
        /// <summary>
        /// The isForceLogin flag, left false by default, asks for a forced login.
        /// </summary>
        Task<WebServiceResultDataModel<DriverLoginResponse>> DriverLoginAsync(long driverId, bool isForceLogin = false);
        /// <summary>
        /// Returns the same wrapper type as DriverLoginAsync, so one result handler can serve both
        /// calls.
        /// </summary>
        Task<WebServiceResultDataModel<DriverLoginResponse>> CheckIfDriverLoggedInToAnyDeviceAsync(long driverId);
    }

    public interface IDriverModel : IBaseAutoIncrementModel
    {
        long? DepotId { get; set; }
        string OrganisationCommonID { get; set; }
        bool LogbookUser { get; set; }
        string LicenseNo { get; set; }
        string LastName { get; set; }
        string FirstName { get; set; }
        string Alias { get; set; }
        string EmailAddress { get; set; }
        string Pin { get; set; }
        System.DateTime LastLoginTimeStamp { get; set; }
        /// <summary>
        /// Only the disallow flag is settable here; AllowManualEntries has no setter, so its value
        /// is decided by the implementation.
        /// </summary>
        bool DisAllowManualEntries { get; set; }
        bool AllowManualEntries { get; }       
        string Name { get; }
        /// <summary>
        /// IsDemoDriver is get-only, while DemoDriverId and the depot-sync flag are settable.
        /// </summary>
        bool IsDemoDriver { get; }
        long? DemoDriverId { get; set; }
        bool HasDemoDriverBeenSyncedToDepot { get; set; }
        RequestedInformationStates RequestedInformationState { get; set; }

        //Temporary Properties To Insert A Demo Driver.
        string CellNumber { get; set; }
        string ZipCode { get; set; }
        string OrganizationName { get; set; }
        
        
    }
}
