using System;
using MelreNex.Core.US.Enums;

namespace MelreNex.Core.US.Models.Interfaces
{
    /// <summary>
    /// Device settings sent by the server.
    /// </summary>
    public interface ISettingsModel
    {
        string FriendlyName { get; set; }
        string OrganisationName { get; set; }
    }

    /// <summary>
    /// A driver known on this device.
    /// </summary>
    public interface IUserModel
    {
        long DriverId { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
    }

    /// <summary>
    /// Whether this app version is still supported, and until when.
    /// </summary>
    public interface IUpdateModel
    {
        UpdateStatus Status { get; set; }
        DateTime? Deadline { get; set; }
    }

    /// <summary>
    /// The header of a vehicle inspection.
    /// </summary>
    public interface IInspectionDetails
    {
        long? DriverId { get; set; }
        string RegistrationPlate { get; set; }
    }

    /// <summary>
    /// One checked item of a vehicle inspection.
    /// </summary>
    public interface IInspectionItem
    {
        string InspectionDetailsId { get; set; }
        string InspectionResult { get; set; }
    }
}
