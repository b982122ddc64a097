/*
 * Keeps the vehicle being driven and the vehicles stored on the device. A vehicle with a depot id
 * is saved to the database and remembered in the app settings by that id; one with DepotId 0 is
 * remembered only by rego and odometer. LoadVehicleFromDb restores the current vehicle from those
 * settings. Setting or loading the current vehicle also writes its rego onto the active pairing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Association;
using MelreNex.US.Logbook;
using MelreNex.US.Vehicle;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The vehicles stored on the device and the one being driven; a vehicle the depot does not
    /// know is kept in the app settings by rego and odometer.
    /// </summary>
    public class VehicleManager : IVehicleManager
    {
        private readonly IDatabaseManager _databaseManager;
        private readonly IAppSettingsManager _appSettingsManager;
        private readonly IAssociationManager _associationManager;

        public VehicleManager(IDatabaseManager databaseManager, IAppSettingsManager appSettingsManager, IAssociationManager associationManager)
        {
            _databaseManager = databaseManager;
            _appSettingsManager = appSettingsManager;
            _associationManager = associationManager;
        }

        /// <summary>
        /// Null until a vehicle is set or loaded, and null again after ResetCurrentVehicle.
        /// </summary>
        public VehicleModel CurrentVehicle { get; private set; }

        public async Task SetCurrentVehicle(IVehicleModel newVehicle)
        {
            // Any other IVehicleModel is copied into a new VehicleModel with its rego, model,
            // depot id and odometer; a VehicleModel is used as it is.
            var vehicle = newVehicle as VehicleModel ?? new VehicleModel(newVehicle.Registration, newVehicle.Model)
            {
                DepotId = newVehicle.DepotId,
                LastOdoReading = newVehicle.LastOdoReading
            };
            // Set before saving so that SaveRegistrationOnPairing reads the new vehicle.
            CurrentVehicle = vehicle;
            SaveRegistrationOnPairing();
            // DepotId 0 marks a vehicle the depot does not know.
            if (vehicle.DepotId != 0)
            {
                SaveVehicle(vehicle);
                await _appSettingsManager.SaveVehicleIdAsync(vehicle.DepotId);
            }
            else
            {
                await _appSettingsManager.SaveUnknownVehicleAsync(vehicle.Registration, vehicle.LastOdoReading);
            }
        }

        public VehicleModel GetVehicle(int id)
        {
            return _databaseManager.GetItem<VehicleModel>(id);
        }

        public IVehicleModel GetVehicleByRegistration(string rego)
        {
            return _databaseManager.GetVehicleByRego(rego);
        }

        /// <summary>
        /// The entry's vehicle and odometer become the current vehicle.
        /// </summary>
        public void SetVehicleManually(LogbookEntry entry)
        {
            // An unknown rego gives a new vehicle with DepotId 0, which SetCurrentVehicle keeps in
            // the app settings; an entry without an odometer keeps the stored reading.
            var vehicle = GetVehicleByRegistration(entry.VehicleRego) ?? new VehicleModel(entry.VehicleRego, null);
            vehicle.LastOdoReading = entry.Odo ?? vehicle.LastOdoReading;
            // The async set runs on a thread-pool thread, and this call blocks until it finishes.
            Task.Run(() => SetCurrentVehicle(vehicle)).Wait();
        }

        public void LoadVehicleFromDb()
        {
            var settings = _appSettingsManager.GetAppSettings();
            // A stored vehicle id wins over an unknown rego; with neither, CurrentVehicle keeps
            // its value.
            if (settings.VehicleId != 0)
            {
                CurrentVehicle = (VehicleModel)_databaseManager.GetVehicleByDepotId(settings.VehicleId);
            }
            else if (!string.IsNullOrEmpty(settings.UnknownVehicleRego))
            {
                CurrentVehicle = new VehicleModel(settings.UnknownVehicleRego, null) { LastOdoReading = settings.UnknownVehicleOdo };
            }
            SaveRegistrationOnPairing();
        }

        /// <summary>
        /// The pairing keeps the current vehicle's rego, which the device panel shows.
        /// </summary>
        private void SaveRegistrationOnPairing()
        {
            var association = _associationManager.GetActiveAssociation();
            // Nothing is written without an active pairing or a current vehicle.
            if (association != null && CurrentVehicle != null)
            {
                association.VehicleRegistration = CurrentVehicle.Registration;
                _databaseManager.SaveItem(association);
            }
        }

        public IList<VehicleModel> GetAllLocalVehicles()
        {
            return _databaseManager.GetAllItems<VehicleModel>().ToList();
        }

        public void DeleteVehiclesAll()
        {
            _databaseManager.DeleteAllRows<VehicleModel>();
        }

        public int CountVehicles()
        {
            return _databaseManager.CountItemsInTable<VehicleModel>();
        }

        public void DeleteAllVehicles()
        {
            // Unlike DeleteVehiclesAll, this also clears the current vehicle and its app settings.
            DeleteVehiclesAll();
            ResetCurrentVehicle();
        }

        public void SaveVehicles(List<VehicleModel> vehicles)
        {
            vehicles.ForEach(v => SaveVehicle(v));
        }

        /// <summary>
        /// Stores the vehicle over the stored row of the same depot vehicle.
        /// </summary>
        public int SaveVehicle(VehicleModel vehicle)
        {
            // Vehicles with DepotId 0 are never matched and are saved as given.
            var stored = vehicle.DepotId != 0 ? _databaseManager.GetVehicleByDepotId(vehicle.DepotId) : null;
            // A new object for a depot vehicle that is already stored takes that row's ID, so it
            // overwrites the row instead of adding one: depot vehicle 42 stored as row 7 and
            // passed with ID 0 is saved as row 7.
            if (stored != null && vehicle.ID == 0)
            {
                vehicle.ID = stored.ID;
            }

            return _databaseManager.SaveItem(vehicle);
        }

        /// <summary>
        /// The last odometer reading stored for the rego, or the given one for an unknown vehicle.
        /// </summary>
        public double GetVehicleOdo(string rego, double odo)
        {
            var vehicle = GetVehicleByRegistration(rego);
            // A stored vehicle's reading is returned in place of odo, whatever odo is.
            return vehicle != null ? vehicle.LastOdoReading : odo;
        }

        public async Task UpdateCurrentVehicleOdo(double odo)
        {
            // With no current vehicle the reading is dropped; otherwise SetCurrentVehicle saves it
            // to the database or to the app settings.
            if (CurrentVehicle != null)
            {
                CurrentVehicle.LastOdoReading = odo;
                await SetCurrentVehicle(CurrentVehicle);
            }
        }

        public string GenerateVehicleQueryString(DeviceActivationModel activeAssoc, long? vehicleId = null)
        {
            var query = $"orgId={activeAssoc.OrganisationId}";
            // For organisation 5 and vehicle 9 this gives orgId=5&vehicleId=9; without a vehicle
            // it gives only orgId=5.
            return vehicleId.HasValue ? query + $"&vehicleId={vehicleId.Value}" : query;
        }

        public IList<string> GetRegoForAllVehicles()
        {
            return GetAllLocalVehicles().Select(v => v.Registration).ToList();
        }

        public void ResetCurrentVehicle()
        {
            CurrentVehicle = null;
            // Blocks until the app settings are cleared.
            _appSettingsManager.ClearVehicleDataAsync().Wait();
        }

        public OdometerReadingSourceEnum GetOdoReadingSource(double? enteredOdo, bool isDepotOdometerValue = false)
        {
            // No reading gives Not_Provided, even when isDepotOdometerValue is true.
            if (!enteredOdo.HasValue)
            {
                return OdometerReadingSourceEnum.Not_Provided;
            }

            return isDepotOdometerValue ? OdometerReadingSourceEnum.Depot : OdometerReadingSourceEnum.User;
        }
    }
}
