using System;
using MelreNex.Core.US.Enums;
using MelreNex.US.BaseModels;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// Represents a LogbookPeriod object that is saved in the user's database.
    /// </summary>
    [Obsolete("Use LogbookPeriod instead.")]
	public class LogbookPeriodModel : IBaseModel
	{
        #region auto increment field

        /// <summary>
        /// The ID of the LogbookPeriod (Auto-increment).
        /// </summary>
		public int ID { get; set; }

        #endregion

        #region indicator fields

        /// <summary>
        /// The number of LogbookEntry or LogbookViolation in this logbook period.
        /// </summary>
        public long EntryCount { get; set; }

        #endregion

        #region local and server fields

        /// <summary>
        /// The device id that created this model.
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// The version of the model.
        /// </summary>
        public int? Version { get; set; }

        /// <summary>
        /// The Depot ID that this model is being saved to.
        /// </summary>
        public long? DepotId { get; set; }

        /// <summary>
        /// The Driver ID that this model is being saved to.
        /// </summary>
        public long? DriverId { get; set; }

        /// <summary>
        /// The Start-Date that this LogbookPeriod is starting at.
        /// </summary>
		public DateTime? StartDate { get; set; }

        /// <summary>
        /// The End-Date that this LogbookPeriod is ending at.
        /// </summary>
		public DateTime? EndDate { get; set; }

        /// <summary>
        /// The first date the driver started work during this period.
        /// </summary>
        public DateTime? FirstStartWork { get; set; }

        /// <summary>
        /// The total work time that's accumulated in this period.
        /// </summary>
        public int? TotaWorkTime { get; set; }

        /// <summary>
        /// The total break time that's accumulated in this period.
        /// </summary>
        public int? TotaBreakTime { get; set; }

        /// <summary>
        /// The number of violations in this period.
        /// </summary>
		public int? NumberOfViolations { get; set; }

        /// <summary>
        /// The last modified date of this model.
        /// </summary>
        public DateTime? LastModifiedDate { get; set; }

        #endregion

        #region model objects

        /// <summary>
        /// The status of this logbook period.
        /// </summary>
        public LogbookStatus Status { get; set; }

        #endregion

        #region Other

        /// <summary>
        /// The Created TimeStamp of the model. This signifies the time that
        /// this model was saved on the device.
        /// </summary>
		public DateTime? CreatedTimeStamp { get; set; }

        /// <summary>
        /// The number of attempts this model tried to upload
        /// to the server.
        /// </summary>
        public int AttemptsAtUpdatingServer { get; set; }

        /// <summary>
        /// The snapshot identifier for this period.
        /// </summary>
        public string PeriodSnapshotIdentifier { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public LogbookPeriodModel()
        {
            
        }
    }
}
