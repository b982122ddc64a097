using System;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Association
{
    /// <summary>
    /// Stored association between this device and the server, keyed by an auto-increment ID.
    /// </summary>
    public interface IAssociationModel : IBaseAutoIncrementModel
    {
        /// <summary>
        /// Marks which stored association is the current one.
        /// </summary>
        bool IsActive { get; set; }

        string VehicleRegistration { get; set; }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>The device identifier.</value>
        string DeviceID { get; set; }

        /// <summary>
        /// Gets or sets the passphrase.
        /// </summary>
        /// <value>The passphrase.</value>
        string Passphrase { get; set; }

        /// <summary>
        /// Gets or sets the authentication token.
        /// </summary>
        /// <value>The authentication token.</value>
        string AuthenticationToken { get; set; }

        /// <summary>
        /// The timestamp the activation was done on the device.
        /// </summary>
        DateTime Timestamp { get; set; }

        /// <summary>
        /// Display name for the association.
        /// </summary>
        string FriendlyName { get; set; }
    }
}
