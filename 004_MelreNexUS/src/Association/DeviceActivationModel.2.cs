namespace MelreNex.US.Association
{
    /// <summary>
    /// Modules a device activation can enable; see IsLogbookEnabled and IsMessagingEnabled.
    /// </summary>
    public enum ApplicationModule
    {
        LOGBOOK,
        MESSAGING
    }

    /// <summary>
    /// Activation result for a device, adding enabled modules, organisation and vehicle to the
    /// association.
    /// </summary>
    public interface IDeviceActivationModel : IAssociationModel
    {
        bool IsLogbookEnabled { get; set; }

        bool IsMessagingEnabled { get; set; }
        
        string Locale { get; set; }

        string OrganisationId { get; set; }

        string OrganisationName { get; set; }

        string DeviceMake { get; set; }

        string DeviceModel { get; set; }

        /// <summary>
        /// Null when no vehicle is associated with the device.
        /// </summary>
        long? AssociatedVehicleId { get; set; }
    }
}
