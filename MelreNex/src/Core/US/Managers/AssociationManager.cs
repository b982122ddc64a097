/*
 * Manages the device's link to the server: activation, refresh, the cached active association and
 * the modules it turns on, lockout after refused codes, and clearing of data. Activation results
 * reach the database through ProcessAssociation or RefreshActivationAsync. GetActiveAssociation
 * reads the active row and caches it in the DeviceActivationModel property, and
 * SetupDeviceActivationModel, HasActiveAssociationAsync and UpdateRegistrationIdAsync build on
 * that cache. ActivateDeviceAsync adds refused-attempt rows and CheckLockApp counts them.
 * ClearAppDataAsync and RemoveAssociationAsync delete rows and null the cache, so the next
 * GetActiveAssociation reads the database again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Repository;
using MelreNex.US.Association;
using MelreNex.US.DemoDriver;
using MelreNex.US.Http;
using MelreNex.US.KeyStore;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MvvmCross.Platform;

namespace MelreNex.Core.US.Managers
{
	public class AssociationManager : IAssociationManager
	{
		private readonly ILogger _logger;
		private readonly IAppSettingsManager _appSettings;
		private readonly IDatabaseManager _databaseManager;

		/// <summary>
		/// Starts empty and is rebuilt only by SetupDeviceActivationModel from the active
		/// association's flags.
		/// </summary>
		public HashSet<ApplicationModule> AvailableModules { get; set; }

		public AssociationManager(ILogger logger, IAppSettingsManager appSettings, IDatabaseManager databaseManager)
		{
			_logger = logger;
			_appSettings = appSettings;
			_databaseManager = databaseManager;
			AvailableModules = new HashSet<ApplicationModule>();
		}

		/// <summary>
		/// A refused code is stored as an inactive row with its time stamp: a failed attempt that
		/// CheckLockApp counts.
		/// </summary>
		public async Task<WebServiceResultDataModel<DeviceActivationModel>> ActivateDeviceAsync(string authToken)
		{
			// Only an Unauthorized status records an attempt; on any other status this method
			// stores nothing and returns the result as it came.
			var result = await ResolveWebServiceManager().ActivateDeviceAsync(authToken);
			if (result.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Unauthorized)
			{
				GARROTODriverDatabase.SaveItem(new DeviceActivationModel { Timestamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal });
			}
			return result;
		}

		public WebServiceResultDataModel<DeviceActivationModel> ActivateDeviceForDemoDriver()
		{
			// No web call is made: the demo association is built here and stored like a real one.
			var deviceActivationModel = new DeviceActivationModel{ 
				Passphrase = "demoModePassphrase", 
				IsActive = true, 
				IsLogbookEnabled = true, 
				OrganisationName = "Demo Carrier" 
			};

			ProcessAssociation(deviceActivationModel);

			// Reports Created with Success so callers can treat it as a real activation; Data
			// still holds the passphrase, though the stored row does not.
			return new WebServiceResultDataModel<DeviceActivationModel> {
				Data = deviceActivationModel,
				WebServiceResult = new WebServiceResultModel{ Success = true, WebServiceResultStatus = WebServiceResultStatus.Created  }
			};
		}

		public void ProcessAssociation(DeviceActivationModel deviceActivationModel)
		{
			var addAssociationInTransaction = new InTransaction(() => {
				// Wiping every activation row first leaves one row in the table and also drops the
				// refused-attempt rows that CheckLockApp counts, which ends any lockout.
				GARROTODriverDatabase.DeleteAllRows<DeviceActivationModel>();
				var passphrase = deviceActivationModel.Passphrase;
				// The row is saved with an empty passphrase and the caller's object gets its
				// passphrase back afterwards, so the table never holds it but the caller can still
				// use it.
				deviceActivationModel.Passphrase = string.Empty;
				GARROTODriverDatabase.SaveItem(deviceActivationModel);
				deviceActivationModel.Passphrase = passphrase;
			});
			_databaseManager.RunTransaction(addAssociationInTransaction);

			_logger.LogMessage("DeviceActivationModel count-" + _databaseManager.CountItemsInTable<DeviceActivationModel>());
		}

		public DeviceActivationModel GetAssociation(int id)
		{
			return GARROTODriverDatabase.GetItem<DeviceActivationModel>(id);
		}

		public DeviceActivationModel GetActiveAssociation()
		{
			// On the first call this reads the database, and later calls return the same object
			// until the property is set to null; a null read is not cached, so the next call
			// queries again.
			return DeviceActivationModel ?? (DeviceActivationModel = GARROTODriverDatabase.GetActiveAssociation<DeviceActivationModel>());
		}

		public DeviceActivationModel SetupDeviceActivationModel()
		{
			var activeAssociation = GetActiveAssociation();
			// A new set on each call, so a module switched off in the association drops out; with
			// no active association the set stays empty. The demo association sets
			// IsLogbookEnabled, so it yields at least Logbook.
			AvailableModules = new HashSet<ApplicationModule>();

			if (activeAssociation != null)
			{
				if (activeAssociation.IsMessagingEnabled)
					AvailableModules.Add(ApplicationModule.MessagingChat);

				if (activeAssociation.IsLogbookEnabled)
					AvailableModules.Add(ApplicationModule.Logbook);
			}

			return activeAssociation;
		}

		public AssociationModel GetPreviousAssociation()
		{
			// Without an AssociationModel table this returns null instead of querying it.
			return GARROTODriverDatabase.TableExists("AssociationModel")
				? GARROTODriverDatabase.GetPreviousAssociation<AssociationModel>()
				: null;
		}

		/// <summary>
		/// Cache behind GetActiveAssociation; assigning null forces a fresh read.
		/// </summary>
		public DeviceActivationModel DeviceActivationModel { get; set; }
		    
		public async Task<bool> RefreshActivationAsync(AssociationModel previousAssoc)
		{
			var newAssoc = await ResolveWebServiceManager().RefreshActivationAsync();

			// Only Created counts as success; any other status leaves the stored association
			// untouched and returns false.
			if (WebServiceResultStatus.Created == newAssoc.WebServiceResult.WebServiceResultStatus)
			{
				// The refreshed record is marked active and keeps the time stamp, device, token,
				// names, vehicle and notification id of the previous one, so previousAssoc must
				// not be null on this path.
				newAssoc.Data.IsActive = true;
				newAssoc.Data.Timestamp = previousAssoc.Timestamp;
				newAssoc.Data.DeviceID = previousAssoc.DeviceID;
				newAssoc.Data.AuthenticationToken = previousAssoc.AuthenticationToken;
				newAssoc.Data.FriendlyName = previousAssoc.FriendlyName;
				newAssoc.Data.VehicleRegistration = previousAssoc.VehicleRegistration;
				newAssoc.Data.VehicleModel = previousAssoc.VehicleModel;
				newAssoc.Data.RegistrationID = previousAssoc.RegistrationID;

				// Delete and save are wrapped in one transaction so they are applied together.
				var delOldAndCreateNewAssoc = new InTransaction(() =>
				{
					GARROTODriverDatabase.DeleteItem<AssociationModel>(previousAssoc.ID);
					GARROTODriverDatabase.SaveItem(newAssoc.Data);
				});

				GARROTODriverDatabase.RunTransaction(delOldAndCreateNewAssoc);

				return true;
			}

			return false;
		}

		public async Task<bool> HasActiveAssociationAsync(string deviceId)
		{
			AssociationModel activeAssociation = GetActiveAssociation();
			// The keystore is read on a worker thread; a missing value comes back as the empty
			// default and fails the check below.
			var passphrase = await Task.Run(() =>
			{
				var keystore = Mvx.Resolve<IKeyStoreManager>();
				return keystore.GetValue("com.garroto.driver.passphrase", string.Empty);
			});

			// True only when all three hold: an active association exists, the stored passphrase
			// is not blank, and its DeviceID equals deviceId ignoring case under the current
			// culture.
			if (activeAssociation != null && !string.IsNullOrWhiteSpace(passphrase) &&
				string.Equals(activeAssociation.DeviceID, deviceId, StringComparison.CurrentCultureIgnoreCase))
				return true;

			_logger.LogMessage("No active associations found in device DB.", LogLevel.EnterpriseInfo);

			return false;
		}

		public async Task<WebServiceResultModel> UpdateRegistrationIdAsync(string registrationId)
		{
			// The notification id is saved before any check, so it is kept even when there is no
			// association to update.
			DeviceManager.SaveNotificationID(registrationId);
			var result = new WebServiceResultModel();
			if (await HasActiveAssociationAsync(DeviceManager.DeviceID))
			{
				AssociationModel update = GetActiveAssociation();
				if (update != null)
				{
					update.RegistrationID = registrationId;
					GARROTODriverDatabase.SaveItem(update);
					// The server's result replaces the default one only when the local row was
					// updated.
					result = await ResolveWebServiceManager().UpdateNotificationIdAsync(registrationId);
				}
			}
			else
			{
				// With no association nothing is sent and Created is reported, so callers see the
				// update as done.
				result.WebServiceResultStatus = WebServiceResultStatus.Created;
			}
				
			return result;
		}

		public TimeSpan? CheckLockApp()
		{
			var maxFailedLoginAttempts = 5;

			TimeSpan? lockTimeRemaining = null;
			// Collects refused attempts stamped within the time frame that ends now.
			var failedAttempts = new List<DeviceActivationModel>(GARROTODriverDatabase.GetRecentFailedAttempts(Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal.Subtract(CoreConstants.FailedAttemptsTimeFrame)));
			if (failedAttempts.Count > 1 && failedAttempts.Count >= maxFailedLoginAttempts)
			{
				// The lock lasts one time frame from the first row returned. If the frame were 15
				// minutes, five attempts with the first at 10:00 and now 10:05 give 10 minutes;
				// once that end time has passed, null is returned.
				var lockEndTime = failedAttempts[0].Timestamp + CoreConstants.FailedAttemptsTimeFrame;
				if (lockEndTime > Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal)
				{
					//lock App
					lockTimeRemaining = lockEndTime - Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
				}
			}
			
			return lockTimeRemaining;
		}

		public async Task ClearAppDataAsync()
		{
			_logger.LogMessage("Removing association and other data ... ", LogLevel.EnterpriseInfo);

			// Clears every table and the cached association, then the driver and vehicle settings,
			// and leaves demo mode, so the app talks to the fleet's server as a new one does.
			await _databaseManager.ClearAllTablesAsync();
			DeviceActivationModel = null;

			await _appSettings.ClearCurrentDriverAsync();
			await _appSettings.ClearVehicleDataAsync();
			await Mvx.Resolve<IDemoDriverManager>().SetUpAppForGarrotoDriverAsync();
		}

		public async Task RemoveAssociationAsync()
		{
			// Unlike ClearAppDataAsync, only activation rows and vehicle data go; other tables,
			// the driver and demo mode are left as they are.
			_logger.LogMessage("Removing association", LogLevel.EnterpriseError);

			_databaseManager.DeleteAllRows<DeviceActivationModel>();
			DeviceActivationModel  = null;

			await _appSettings.ClearVehicleDataAsync();
		}

		/// <summary>
		/// Resolved from the container on every call instead of being held in a field.
		/// </summary>
		private static IWebServiceManager ResolveWebServiceManager()
		{
			return Mvx.Resolve<IWebServiceManager>();
		}
	}
}
