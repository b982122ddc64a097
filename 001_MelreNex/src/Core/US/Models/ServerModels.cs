using System;
using MelreNex.US.BaseModels;
using MelreNex.US.Driver;
using MelreNex.US.Settings;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// A driver as the server sends it with the driver's settings.
    /// </summary>
    public class DriverAndSettingsModel
    {
        public DriverModel Driver { get; set; }
    }

    /// <summary>
    /// The app's stored settings: the current driver and vehicle and the last rule set download.
    /// </summary>
    public class AppSettingsModel : BaseAutoIncrementModel, IAppSettingsModel
    {
        public long DriverDepotId { get; set; }
        public string PreviousAppVersion { get; set; }
        public long VehicleId { get; set; }
        public string UnknownVehicleRego { get; set; }
        public double UnknownVehicleOdo { get; set; }
        public DateTime LastRulesetDownload { get; set; }
    }

    /// <summary>
    /// A ready-made message the driver can send.
    /// </summary>
    public class QuickMessageModel
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// An action the depot asks of the driver.
    /// </summary>
    public class DriverActionModel
    {
    }

    /// <summary>
    /// The next action shown on the progress wheel.
    /// </summary>
    public class ProgressWheelAlertModel
    {
    }

    /// <summary>
    /// A message exchanged with the depot.
    /// </summary>
    public class MessageModel
    {
        public DateTime CreatedTimeStamp { get; set; }
    }

    /// <summary>
    /// The server's answer to one sent message.
    /// </summary>
    public class SendMessageResultModel
    {
    }

    /// <summary>
    /// A driver's name as listed for login.
    /// </summary>
    public class DriverLoginItemModel
    {
        public long DepotId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
