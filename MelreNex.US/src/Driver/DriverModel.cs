/*
 * Stores a driver's account, login and demo-driver details. Two values, whether manual entries are
 * allowed and the display name, are derived from the stored fields rather than stored.
 */
using System;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Driver
{
    public class DriverModel : BaseAutoIncrementModel, IDriverModel
    {
        public long? DepotId { get; set; }
        public string OrganisationCommonID { get; set; }
        public bool LogbookUser { get; set; }
        public string LicenseNo { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Alias { get; set; }
        public string EmailAddress { get; set; }
        public string Pin { get; set; }
        public DateTime LastLoginTimeStamp { get; set; }
        public bool DisAllowManualEntries { get; set; }
        /// <summary>
        /// The inverse of the stored flag: manual entries are allowed unless DisAllowManualEntries
        /// is set.
        /// </summary>
        public bool AllowManualEntries => !DisAllowManualEntries;
        /// <summary>
        /// Trimming removes the stray space when a part is missing. FirstName "Sam" with LastName
        /// null gives "Sam " and then "Sam"; with both null the result is an empty string.
        /// </summary>
        public string Name => $"{FirstName} {LastName}".Trim();
        public bool IsDemoDriver { get; set; }
        public long? DemoDriverId { get; set; }
        public bool HasDemoDriverBeenSyncedToDepot { get; set; }
        public RequestedInformationStates RequestedInformationState { get; set; }
        public string CellNumber { get; set; }
        public string ZipCode { get; set; }
        public string OrganizationName { get; set; }
    }
}
