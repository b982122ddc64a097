using MelreNex.US.BaseModels;

namespace MelreNex.US.Driver
{
    /// <summary>
    /// The settings stored for one driver.
    /// </summary>
    public class DriverSettingsModel : BaseAutoIncrementModel
    {
        public long DriverId { get; set; }
    }
}
