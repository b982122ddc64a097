using System;
using MelreNex.Core.US.Enums;
using MelreNex.US.BaseModels;
using MelreNex.US.Driver;
using MelreNex.US.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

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
    /// A message exchanged with the depot, kept on the device. A driver's message is created in
    /// the app's local time; a reply names the depot message it answers.
    /// </summary>
    public class MessageModel : BaseAutoIncrementModel
    {
        /// <summary>
        /// The server's id; 0 until the depot has the message.
        /// </summary>
        [JsonProperty("id")]
        public long RemoteId { get; set; }

        public long DriverId { get; set; }

        public bool FromDepot { get; set; }

        public string FromAlias { get; set; }

        public string Text { get; set; }

        public int OriginalMessageId { get; set; }

        public string OriginalFromAlias { get; set; }

        public DateTime CreatedTimeStamp { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MessageStatus Status { get; set; }

        /// <summary>
        /// Failed sends; a message at the maximum is not sent again.
        /// </summary>
        [JsonIgnore]
        public int Retries { get; set; }
    }

    /// <summary>
    /// The server's answer to one sent message, in the order they were sent.
    /// </summary>
    public class SendMessageResultModel
    {
        [JsonProperty("id")]
        public long RemoteId { get; set; }

        public bool Success { get; set; }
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
