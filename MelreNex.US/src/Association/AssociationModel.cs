/*
 * Holds pairing data for one device and vehicle, kept as an auto-increment model and partly sent
 * as JSON. Only deviceId, passphrase and authKey are serialized; the other properties are marked
 * JsonIgnore. The protected constructor sets the starting state that the activation model builds
 * on.
 */
using System;
using MelreNex.US.Repository.Attributes;
using MelreNex.US.Time;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace MelreNex.US.Association
{
    public class AssociationModel : BaseModels.BaseAutoIncrementModel, IAssociationModel
    {
        public AssociationModel()
        {
        }

        /// <summary>
        /// Starts inactive with an empty friendly name and stamps Timestamp with local time from
        /// the resolved ITimeManager, so the container must be set up first; Passphrase and
        /// RegistrationID stay null.
        /// </summary>
        protected AssociationModel(string deviceId, string registration, string authToken)
        {
            IsActive = false;
            Timestamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;

            DeviceID = deviceId;
            AuthenticationToken = authToken;
            VehicleRegistration = registration;
            FriendlyName = string.Empty;
        }

        [JsonIgnore]
        public bool IsActive { get; set; }
        [JsonIgnore]
        public string VehicleRegistration { get; set; }
        [JsonProperty("deviceId")]
        public string DeviceID { get; set; }
        [JsonIgnore]
        public string RegistrationID { get; set; }
        [JsonProperty("passphrase")]
        public string Passphrase { get; set; }
        [JsonProperty("authKey")]
        public string AuthenticationToken { get; set; }
        [JsonIgnore]
        public DateTime Timestamp { get; set; }
        [JsonIgnore]
        public string FriendlyName { get; set; }
        [JsonIgnore]
        public string VehicleModel { get; set; }
    }
}
