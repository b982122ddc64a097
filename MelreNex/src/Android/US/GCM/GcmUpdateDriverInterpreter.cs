using Android.OS;
using Android.Content;
using MvvmCross.Platform;
using MelreNex.US.Driver;
using MelreNex.US.Logging;
using System;
using System.Threading.Tasks;
using MelreNex.US.Http;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Android.US.GCM
{
    /// <summary>
    /// This class is responsible for handling GCM messages that have indicated a driver should be update with their latest settings from the server
    /// The driver id is passed to us in the GCM message and we request the entire driver object with its settings 
    /// which is saved locally in the current driver profile
    /// </summary>
    public class GcmUpdateDriverInterpreter : IGcmMessageInterpreter
    {
        private readonly ILogger _logger;
        private readonly IDriverManager _driverManager;
        private readonly IWebServiceManager _webServiceManager;

        public GcmUpdateDriverInterpreter(ILogger logger, IDriverManager driverManager, IWebServiceManager webServiceManager)
        {
            _logger = logger;
            _driverManager = driverManager;
            _webServiceManager = webServiceManager;
        }

        /// <summary>
        /// Determines whether a driver needs to be updated from the server, whether its found locally is based on the logged in driver and logged in settings
        /// </summary>
        /// <param name="data"></param>
        public async void Interpret(Bundle data)
        {
            if (!ShouldUpdateDriver(data))
                return;

            // The server sends the id as a string. A non-numeric value throws FormatException.
            var driverId = Convert.ToInt64(data.GetString("updatedDriver"));
            _logger.LogMessage("GCM updatedDriver: " + driverId, LogLevel.Info, GetType().Name);

            // Only retrieve the driver if it is found locally, if we don't find it, 
            //      there is no reason to get it since you can't use the app without a driver record locally
            var driver = _driverManager.GetDriverByDepotId(driverId);
            // Drivers not stored on this device are ignored.
            if (driver != null)
            {
                // Interpret is async void, so the caller returns at this await and does not wait
                // for the refresh.
                await RetrieveAndUpdateLocalDriver(driverId);
            }
        }

        private bool ShouldUpdateDriver(Bundle data)
        {
            return data.ContainsKey("updatedDriver");
        }

        private async Task RetrieveAndUpdateLocalDriver(long driverId)
        {
            // Task.Run unwraps the returned task, so result is the web service response itself.
            var result = await Task.Run(() => _webServiceManager.GetLogbookDriverAsync(driverId));

            // On failure the local driver is left as it was.
            if (result.WebServiceResult.WebServiceResultStatus != WebServiceResultStatus.SUCCESS)
            {
                _logger.LogMessage("Error retrieving details from Driver for id: " + driverId, LogLevel.Error, GetType().Name);
                return;
            }

            // Driver data needs to be persisted on a background thread and other updates will need to occur on the main/UI thread
            var retrievedDriver = result.Data.Driver;
           // Every refreshed driver is saved, whether or not it is the one logged in.
           await Task.Run(() => _driverManager.SaveDriver(retrievedDriver));

            // If remote driver is the current driver also update the current driver. Must occur on the main thread
            if (_driverManager.CurrentDriver?.DepotId == driverId)
            {
                _driverManager.CurrentDriver = retrievedDriver;
                _driverManager.SaveDriver(retrievedDriver);
                Mvx.Resolve<IMvxMessenger>().Publish(new CurrentDriverUpdatedMessage(this));
            }
        }
    }
}
