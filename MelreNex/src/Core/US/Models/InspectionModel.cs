using System;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.US.BaseModels;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// Header of a vehicle inspection, keyed by UUID and replacing InspectionDetailsModel.
    /// </summary>
    public class InspectionDetails : BaseUuidModel, IInspectionDetails
    {
        public InspectionDetails()
        {
            
        }

        public int? Version { get; set; }

        public long? DriverId { get; set; }

        public string RegistrationPlate { get; set; }

        public string Trailer { get; set; }

        /// <summary>
        /// Odometer reading; being non-nullable, a missing value reads as zero.
        /// </summary>
        public double Odo { get; set; }

        public string Location { get; set; }

        public string RegistrationIssuingAuthority { get; set; }

        public string Category { get; set; }

        public string OverallResult { get; set; }

        public DateTime? CreatedTimeStamp { get; set; }

        /// <summary>
        /// Sending state of the inspection, read together with AttemptsAtUpdatingServer to track
        /// upload retries.
        /// </summary>
        public InspectionSendingStatus Status { get; set; }

        /// <summary>
        /// Signature is stored as serialized text rather than as a Signature object.
        /// </summary>
        public string SignatureJson { get; set; }

        public VehicleSafetyStatus SafetyStatus { get; set; }

        /// <summary>
        /// Count of upload attempts made so far; zero on a new instance.
        /// </summary>
        public int AttemptsAtUpdatingServer { get; set; }
    }


	/// <summary>
    /// Represents an InspectionItem object that is saved in the user's database.
    /// </summary>
    [Obsolete("Use InspectionItem instead")]
    public class InspectionItemModel : IBaseModel
    {
        #region auto increment field

        /// <summary>
        /// The ID of the model (Auto-increment).
        /// </summary>
        public int ID { get; set; }

        #endregion

        #region local and server fields

        /// <summary>
        /// The ID of the InspectionDetails that this model is apart of.
        /// </summary>
        public long InspectionDetailsId { get; set; }

        /// <summary>
        /// The identifier of the InspectionItem.
        /// </summary>
        public string Identifier { get; set; }

		/// <summary>
		/// The category of the inspection item.
		/// </summary>
		public string Category { get; set; }

        /// <summary>
        /// The Title of the InspectionItem.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The description of the InspectionItem.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The overall result string.
        /// </summary>
        public string InspectionResult { get; set; }

        /// <summary>
        /// The notes of the InspectionItem.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
		/// The group label of the ispection item
        /// </summary>
        public string GroupLabel { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public InspectionItemModel()
        {
            
        }
    }
}
