using System;
using System.Threading.Tasks;
using MelreNex.Core.Rules;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Repository;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.Database;
using MelreNex.US.DemoDriver;
using MelreNex.US.Driver;
using MelreNex.US.KeyStore;
using MelreNex.US.Logbook;
using MelreNex.US.Settings;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using MelreNex.US.WebService;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MelreNex.Core.US
{
    /// <summary>
    /// The app: creates and registers the core's classes and managers, and picks the first
    /// screen. Setup has registered the platform's services (logger, messenger, settings, device
    /// info, dialogs, insights) before Initialize runs.
    /// </summary>
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            // Time and storage; AppSettings reads IDataMigrationManager when first used.
            Mvx.ConstructAndRegisterSingleton<ITimeManager, TimeManager>();
            Mvx.ConstructAndRegisterSingleton<IDatabaseManager, DatabaseManager>();
            Mvx.ConstructAndRegisterSingleton<IDataMigrationManager, DataMigrationManager>();
            Mvx.ConstructAndRegisterSingleton<IAppSettingsManager, AppSettingsManager>();

            // Device pairing, drivers, vehicles and logbook entries.
            Mvx.ConstructAndRegisterSingleton<IKeyStoreManager, KeyStoreManager>();
            Mvx.ConstructAndRegisterSingleton<IAssociationManager, AssociationManager>();
            Mvx.ConstructAndRegisterSingleton<IDriverManager, DriverManager>();
            Mvx.ConstructAndRegisterSingleton<IVehicleManager, VehicleManager>();
            Mvx.ConstructAndRegisterSingleton<ILogbookVehicleInspectionManager, LogbookVehicleInspectionManager>();
            Mvx.ConstructAndRegisterSingleton<ILogbookEntryManager, LogbookEntryManager>();
            Mvx.ConstructAndRegisterSingleton<ILogbookSnapshotManager, LogbookSnapshotManager>();

            // The device settings from the fleet's server and the device's location.
            Mvx.ConstructAndRegisterSingleton<ISettingsManager, SettingsManager>();
            Mvx.ConstructAndRegisterSingleton<ILocationManager, GpsLocationManager>();

            // The rules engine and the core's rule classes. The interpreter and the simulator are
            // made on first use: they take the logbook rule and violation managers.
            Mvx.ConstructAndRegisterSingleton<IRuleSetConfigurationProvider, RuleSetConfigurationProvider>();
            Mvx.ConstructAndRegisterSingleton<IRuleExecutor, RuleExecutor>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookRuleInterpreter, LogbookRuleInterpreter>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookStateSimulator, LogbookStateSimulator>();
            Mvx.ConstructAndRegisterSingleton<ILogbookExecutorTimer, LogbookExecutorTimer>();

            // The logbook managers; the rule manager also gives the latest rule state and counters.
            Mvx.ConstructAndRegisterSingleton<ICommonFunctions, CommonFunctions>();
            Mvx.ConstructAndRegisterSingleton<ILogbookNoteManager, LogbookNoteManager>();
            Mvx.ConstructAndRegisterSingleton<ILogbookViolationManager, LogbookViolationManager>();
            Mvx.ConstructAndRegisterSingleton<ILogbookRuleManager, LogbookRuleManager>();
            Mvx.RegisterSingleton((ICounterStateManager)Mvx.Resolve<ILogbookRuleManager>());
            Mvx.RegisterSingleton((ILogbookCounterManager)Mvx.Resolve<ILogbookRuleManager>());
            Mvx.ConstructAndRegisterSingleton<ILogbookManager, LogbookManager>();
            Mvx.ConstructAndRegisterSingleton<ILogbookManualEntryManager, LogbookManualEntryManager>();
            Mvx.ConstructAndRegisterSingleton<ITimelineManager, TimelineManager>();

            // Messages with the depot.
            Mvx.ConstructAndRegisterSingleton<IMessageManager, MessageManager>();

            // Server calls go to the server of the region kept in the settings: the fleet's,
            // unless the app is in demo mode with its demo driver stored, where the demo server
            // answers for that driver.
            Mvx.ConstructAndRegisterSingleton<IWebServiceRequestManager, WebServiceRequestManager>();
            Mvx.ConstructAndRegisterSingleton<IDemoDriverManager, DemoDriverManager>();
            Mvx.Resolve<IAppConfigurationManager>().CurrentUrlLookupCode = Mvx.Resolve<ISettings>().CountryCode;
            var demoDriverManager = Mvx.Resolve<IDemoDriverManager>();
            if (demoDriverManager.IsDemoDriver && demoDriverManager.DemoDriver != null)
            {
                demoDriverManager.ConfigureAppForDemoDriver();
            }
            else
            {
                Mvx.LazyConstructAndRegisterSingleton<IWebServiceManager, WebServiceManager>();
            }

            RegisterAppStart(new AppStart());
        }
    }

    /// <summary>
    /// Brings the database up to date, then shows the sign-up options on a device that is not
    /// paired, else the landing page.
    /// </summary>
    public class AppStart : MvxNavigatingObject, IMvxAppStart
    {
        public void Start(object hint = null)
        {
            // The migration resumes off the main thread, so waiting for it here cannot hang a main
            // thread whose synchronization context would be needed to finish it.
            Task.Run(() => Mvx.Resolve<IDataMigrationManager>().Migrate()).Wait();

            if (Mvx.Resolve<IAssociationManager>().GetActiveAssociation() == null)
            {
                ShowViewModel<DriverSignUpOptionsViewModel>(hint);
            }
            else
            {
                // The driver logged in when the app was last closed is still logged in.
                var driverManager = Mvx.Resolve<IDriverManager>();
                driverManager.CurrentDriver = driverManager.CurrentDriver ?? driverManager.GetDriverByDepotId(Mvx.Resolve<IAppSettingsManager>().GetAppSettings().DriverDepotId);
                if (driverManager.CurrentDriver != null)
                {
                    // As after a login.
                    Task.Run(() => Mvx.Resolve<ILogbookManager>().PostLoginSetup()).Wait();
                }
                ShowViewModel<LandingPageViewModel>(hint);
            }
        }
    }
}
