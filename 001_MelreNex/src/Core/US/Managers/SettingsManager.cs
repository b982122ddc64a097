using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MvvmCross.Platform;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The device settings that the fleet's server gives; screens showing them listen for changes.
    /// They are asked of the server when first needed and kept for the app's run.
    /// </summary>
    public class SettingsManager : ISettingsManager
    {
        private SettingsModel _settings;

        public static event EventHandler OnSettingsChanged;

        /// <summary>
        /// None while the server cannot be reached. The server is asked off the calling thread, which
        /// may be a main thread that the answer would need.
        /// </summary>
        public IList<QuickMessageModel> GetAllQuickMessages()
        {
            if (_settings == null)
            {
                var result = Task.Run(() => Mvx.Resolve<IWebServiceManager>().UpdateSettings()).Result;
                _settings = result.WebServiceResult.Success ? result.Data : null;
            }

            return _settings?.QuickMessages ?? new List<QuickMessageModel>();
        }
    }
}
