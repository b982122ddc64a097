/*
 * Holds settings values: a friendly name, a list of quick messages, and the logbook registration
 * and organisation details.
 */
using System.Collections.Generic;
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.US.BaseModels;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Models
{
    public class SettingsModel : BaseAutoIncrementModel, ISettingsModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SettingsModel()
        {
            FriendlyName = string.Empty;
            QuickMessages = new List<QuickMessageModel>();
        }

        public List<QuickMessageModel> QuickMessages { get; set; }

        public string FriendlyName { get; set; }

        public string LogbookRegistrationNumber { get; set; }

        public string OrganisationName { get; set; }

        public string OrganisationAddress { get; set; }
    }
}
