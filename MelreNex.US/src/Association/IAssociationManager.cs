/*
 * A contract for the device's association with the server. It covers activating with an auth token
 * or for the demo driver, reading stored, previous or active associations, refreshing an earlier
 * activation and checking whether a device ID has an active one. It also holds the set of modules
 * the app may use, and pushes a registration ID to the server. Further members clear app data,
 * remove the association and process an activation model. The server calls return either a bare
 * WebServiceResultModel or a result that wraps a DeviceActivationModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.US.Http;

namespace MelreNex.US.Association
{
    public interface IAssociationManager
    {
         DeviceActivationModel DeviceActivationModel { get; set; }

        Task<bool> RefreshActivationAsync(AssociationModel previousAssoc);
        AssociationModel GetPreviousAssociation();
        DeviceActivationModel SetupDeviceActivationModel();

        HashSet<ApplicationModule> AvailableModules { get; set; }

        Task<WebServiceResultDataModel<DeviceActivationModel>> ActivateDeviceAsync(string authToken);
        WebServiceResultDataModel<DeviceActivationModel> ActivateDeviceForDemoDriver();
        DeviceActivationModel GetAssociation(int id);
        DeviceActivationModel GetActiveAssociation();

        Task<bool> HasActiveAssociationAsync(string deviceId);

        Task<WebServiceResultModel> UpdateRegistrationIdAsync(string registrationId);

        /// <summary>
        /// The result is a nullable TimeSpan, so callers must handle null as a possible answer.
        /// </summary>
        System.TimeSpan? CheckLockApp();

        Task ClearAppDataAsync();

        Task RemoveAssociationAsync();

        void ProcessAssociation(DeviceActivationModel deviceActivationModel);
    }
}
