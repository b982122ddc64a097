using Android.App;
using System.Collections.Generic;
using Android.Gms.Gcm;
using Android.OS;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Driver;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Android.US.GCM
{
    /// <summary>
    /// Service to listen to incoming GCM messages.
    /// This app only uses GCM for pushing commands and new/updated data from the server.
    /// </summary>
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class GarrotoGcmListenerService : GcmListenerService
    {
        private const string Tag = "GarrotoGcmListenerService";

        private readonly ILogger _logger;
        private readonly List<IGcmMessageInterpreter> _interpreters;

        public GarrotoGcmListenerService()
        {
            // Dependencies come from the MvvmCross container, so it must be set up before Android
            // creates this service.
            _logger = Mvx.Resolve<ILogger>();
            var driverManager = Mvx.Resolve<IDriverManager>();
            var webServiceManager = Mvx.Resolve<IWebServiceManager>();

            // Every interpreter sees every message and checks its own keys, so one message can
            // trigger several actions.
            _interpreters = new List<IGcmMessageInterpreter>
            {
                new GcmClearAppDataInterpreter(this, _logger),
                new GcmExportDbInterpreter(this),
                new GcmUpdateDriverInterpreter(_logger, driverManager, webServiceManager),
            };
        }

        public override void OnMessageReceived(string from, Bundle data)
        {
            _logger.LogMessage("GCM Message Arrived", LogLevel.Info, GetType().Name);

            // Run all of the GCM interpreters (this for loop is a variation of the chain of responsibility pattern)
            foreach (var interpreter in _interpreters)
            {
                // Async interpreters return at their first await, so later interpreters do not
                // wait for earlier ones to finish.
                interpreter.Interpret(data);
            }
        }
    }
}
