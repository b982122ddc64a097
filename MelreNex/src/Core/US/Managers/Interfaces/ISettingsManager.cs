using System.Collections.Generic;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// The device settings that the fleet's server gives, such as the quick messages.
    /// </summary>
    public interface ISettingsManager
    {
        IList<QuickMessageModel> GetAllQuickMessages();

        /// <summary>
        /// Stores the settings that the server gave and tells the screens showing them.
        /// </summary>
        void SaveSettings(SettingsModel settings);
    }
}
