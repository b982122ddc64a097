/*
 * App settings record on the auto-increment base model: driver depot id, previous app version,
 * vehicle, fallback rego and odometer for an unknown vehicle, and last ruleset download time.
 */
using System;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Settings
{
    public interface IAppSettingsModel:IBaseAutoIncrementModel
    {
        long DriverDepotId { get; set; }
        string PreviousAppVersion { get; set; }
        long VehicleId { get; set; }
        string UnknownVehicleRego { get; set; }
        double UnknownVehicleOdo { get; set; }
        DateTime LastRulesetDownload { get; set; }
    }
}
