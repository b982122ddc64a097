/*
 * Holds an update status together with an optional deadline.
 */
using System;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Models.Interfaces;

namespace MelreNex.Core.US.Models
{
    public class UpdateModel : IUpdateModel
    {
        /// <summary>
        /// Defaults Status to Supported, so a new instance reports that until set otherwise, and
        /// Deadline stays null.
        /// </summary>
        public UpdateModel()
        {
            Status = UpdateStatus.Supported;
        }

        public UpdateStatus Status { get; set; }

        public DateTime? Deadline { get; set; }
    }
}
