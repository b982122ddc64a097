/*
 * Extends the association data with device, organisation and vehicle details for activating a
 * device, and maps two feature flags to and from the JSON modules array. The flags hold the state:
 * Modules is computed from them on read and sets them on write, and only Modules carries the
 * repository Ignore attribute. ApplicationModule gives the same two module names as enum members
 * with aliases.
 */
using MelreNex.US.Repository.Attributes;
using Newtonsoft.Json;
using System.Linq;

namespace MelreNex.US.Association
{
    public class DeviceActivationModel : AssociationModel, IDeviceActivationModel
    {
        public const string LogbookModule = "LOGBOOK";
        public const string MessagingModule = "MESSAGING";

        public DeviceActivationModel()
        {
        }

        public DeviceActivationModel(string deviceId, string deviceMake, string deviceModel, string registration, string authToken) : base(deviceId, registration, authToken)
        {
            DeviceMake = deviceMake;
            DeviceModel = deviceModel;
        }

        [JsonProperty("locale")]
        public string Locale { get; set; }
        [JsonProperty("orgId")]
        public string OrganisationId { get; set; }
        [JsonProperty("orgName")]
        public string OrganisationName { get; set; }
        [JsonIgnore]
        public string OrganisationAddress { get; set; }
        [JsonProperty("deviceMake")]
        public string DeviceMake { get; set; }
        [JsonProperty("deviceModel")]
        public string DeviceModel { get; set; }
        [JsonProperty("vehicleId")]
        public long? AssociatedVehicleId { get; set; }
        [JsonIgnore]
        public bool IsLogbookEnabled { get; set; }
        [JsonIgnore]
        public bool IsMessagingEnabled { get; set; }

        [JsonProperty("modules")]
        [Ignore]
        public string[] Modules
        {
            // Builds a fresh array with MESSAGING before LOGBOOK, so both flags true gives
            // [MESSAGING, LOGBOOK] and neither gives an empty array.
            get
            {
                var modules = new System.Collections.Generic.List<string>();

                if (IsMessagingEnabled)
                {
                    modules.Add(MessagingModule);
                }

                if (IsLogbookEnabled)
                {
                    modules.Add(LogbookModule);
                }

                return modules.ToArray();
            }

            // A null array leaves both flags as they were; otherwise each flag is reset by exact,
            // case-sensitive match, so [LOGBOOK] turns logbook on and messaging off, and unknown
            // names are ignored.
            set
            {
                if (value != null)
                {
                    IsMessagingEnabled = value.Any(m => m.ToString() == MessagingModule);
                    IsLogbookEnabled = value.Any(m => m.ToString() == LogbookModule);
                }
            }
        }
    }

    public enum ApplicationModule
    {
        LOGBOOK,
        MESSAGING,
        /// <summary>
        /// Aliases share values, so Logbook equals LOGBOOK (0) and MessagingChat equals MESSAGING
        /// (1).
        /// </summary>
        Logbook = LOGBOOK,
        MessagingChat = MESSAGING
    }

    public interface IDeviceActivationModel : IAssociationModel
    {
        bool IsLogbookEnabled { get; set; }

        bool IsMessagingEnabled { get; set; }
        
        string Locale { get; set; }

        string OrganisationId { get; set; }

        string OrganisationName { get; set; }

        string DeviceMake { get; set; }

        string DeviceModel { get; set; }

        long? AssociatedVehicleId { get; set; }
    }
}
