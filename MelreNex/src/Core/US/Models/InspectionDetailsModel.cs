using System;
using MelreNex.Core.US.Enums;
using MelreNex.US.BaseModels;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// Represents an InspectionDetails object that is saved in the user's database.
    /// </summary>
    [Obsolete("Use InspectionDetails instead")]
	public class InspectionDetailsModel : IBaseModel
    {
        #region auto increment field

        /// <summary>
        /// The ID of the model (Auto-increment).
        /// </summary>
		public int ID { get; set; }

        #endregion

        #region local and server fields

        /// <summary>
        /// The version of the model.
        /// </summary>
        public int? Version { get; set; }

        /// <summary>
        /// The DepotId of the user that started the inspection.
        /// </summary>
        public long? DepotId { get; set; }

        /// <summary>
        /// The DriverId of the user that started the inspection.
        /// </summary>
        public long? DriverId { get; set; }

        /// <summary>
        /// The registration plate of the vehicle that is being inspected.
        /// </summary>
        public string RegistrationPlate { get; set; }

        /// <summary>
        /// The registration issuing authority of the vehicle.
        /// </summary>
        public string RegistrationIssuingAuthority { get; set; }

        /// <summary>
        /// The inspection category.
        /// </summary>
		public string Category { get; set; }

        /// <summary>
        /// The Overall Result.
        /// </summary>
        public string OverallResult { get; set; }

        #endregion

        #region other fields

        /// <summary>
        /// The Created TimeStamp of the model. This signifies the time that
        /// this model was saved on the device.
        /// </summary>
        public DateTime? CreatedTimeStamp { get; set; }

        #endregion

        #region model objects

        /// <summary>
        /// The status of the InspectionDetails.
        /// </summary>
        public InspectionSendingStatus Status { get; set; }

        /// <summary>
        /// The number of attempts this model tried to upload
        /// to the server.
        /// </summary>
        public int AttemptsAtUpdatingServer { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public InspectionDetailsModel()
        {
            
        }
    }
}
