/*
 * Declares access to stored app settings: reading them synchronously or asynchronously, saving
 * single values such as depot id, vehicle and demo mode, and clearing driver and vehicle data.
 */
using System.Threading.Tasks;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Managers.Interfaces
{
    public interface IAppSettingsManager
    {
		/// <summary>
		/// This flag is a plain property with a getter and a setter, unlike the settings saved
		/// through the async methods.
		/// </summary>
		bool IsInOfflineMode { get; set; }

		Task<AppSettingsModel> GetAppSettingsAsync();

        /// <summary>
        /// This is the synchronous counterpart of GetAppSettingsAsync and returns the same
        /// AppSettingsModel.
        /// </summary>
        AppSettingsModel GetAppSettings();

		Task SavePreviousAppVersionNumberAsync(string appVersion);

        Task SaveDriverDepotIdAsync(long driverDepotId);

        void SaveLogbookRegistrationNumber(string logbookRegistrationNumber);

		Task SaveIsInDemoDriverModeAsync(bool isInDemoDriverMode);

		bool GetIsInDemoDriverMode();

		Task SaveVehicleIdAsync(long vehicleId);

		/// <summary>
		/// This takes a registration string and an odometer value instead of a vehicle id.
		/// </summary>
		Task SaveUnknownVehicleAsync(string rego, double odo);

		Task ClearCurrentDriverAsync();

		Task ClearVehicleDataAsync();
	}
}
