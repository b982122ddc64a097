/*
 * Declares the vehicle contract: a current vehicle exposed as a VehicleModel but set through
 * IVehicleModel, local store reads, saves and deletes, odometer lookups and updates, and
 * query-string building, plus the vehicle data shape and an enum of odometer reading sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.US.BaseModels;
using MelreNex.US.Logbook;
using MelreNex.US.Association;

namespace MelreNex.US.Vehicle
{
    public interface IVehicleManager
    {
        /// <summary>
        /// Typed as the concrete VehicleModel, whereas SetCurrentVehicle accepts the IVehicleModel
        /// interface.
        /// </summary>
        VehicleModel CurrentVehicle { get; }
        Task SetCurrentVehicle (IVehicleModel newVehicle);
        VehicleModel GetVehicle (int id);
        IVehicleModel GetVehicleByRegistration (string rego);
        void SetVehicleManually (LogbookEntry entry);
        void LoadVehicleFromDb ();

        IList<VehicleModel> GetAllLocalVehicles ();
        void DeleteVehiclesAll ();
        int CountVehicles ();
        void DeleteAllVehicles ();
        void SaveVehicles (List<VehicleModel> vehicles);
        int SaveVehicle (VehicleModel vehicle);

        double GetVehicleOdo (string rego, double odo);
        Task UpdateCurrentVehicleOdo (double odo);

        string GenerateVehicleQueryString (DeviceActivationModel activeAssoc, long? vehicleId = null);

        IList<string> GetRegoForAllVehicles ();

        void ResetCurrentVehicle ();

        /// <summary>
        /// enteredOdo is nullable so an absent reading can be passed, and isDepotOdometerValue is
        /// false when omitted; the result is one of three OdometerReadingSourceEnum values.
        /// </summary>
        OdometerReadingSourceEnum GetOdoReadingSource(double? enteredOdo, bool isDepotOdometerValue = false);
    }

    /// <summary>
    /// Extends IBaseAutoIncrementModel, so vehicle records also carry that base's members.
    /// </summary>
    public interface IVehicleModel : IBaseAutoIncrementModel
    {
        long DepotId { get; set; }
        string OrganisationCommonID { get; set; }
        string Registration { get; set; }
        string DisplayName { get; set; }
        string Make { get; set; }
        string Model { get; set; }
        double LastOdoReading { get; set; }
        DateTime LastUsedTimeStamp { get; set; }
    }

    public enum OdometerReadingSourceEnum
    {
        Depot,
        User,
        Not_Provided
    }
}
