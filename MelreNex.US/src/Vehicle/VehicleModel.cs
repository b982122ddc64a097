/*
 * Stored vehicle record with registration, make, model, odometer and organisation details. Both
 * constructors stamp LastUsedTimeStamp with local time from ITimeManager, so the container must be
 * set up whenever an instance is created, including through the parameterless constructor.
 */
using System;
using MelreNex.US.Time;
using MvvmCross.Platform;

namespace MelreNex.US.Vehicle
{
    public class VehicleModel : BaseModels.BaseAutoIncrementModel, IVehicleModel
    {
        public VehicleModel()
        {
            LastUsedTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
        }

        public VehicleModel(string rego, string model)
        {
            Registration = rego;
            Model = model;
            LastUsedTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
        }

        public long DepotId { get; set; }
        public string OrganisationCommonID { get; set; }
        public string Registration { get; set; }
        public string DisplayName { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public double LastOdoReading { get; set; }
        public DateTime LastUsedTimeStamp { get; set; }
        public string Gid { get; set; }
    }
}
