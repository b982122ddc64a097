using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MelreNex.Core.US.Http.Requests;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.DemoDriver;
using MelreNex.US.Driver;
using MelreNex.US.Logging;
using MelreNex.US.Sync;
using MelreNex.US.WebService;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The demo driver: sign-up makes a local driver on a demo pairing, answered by
    /// WebServiceManagerDemoDriver, and tells the depot. What could not be sent stays marked on the
    /// driver, for DemoDriverLogbookSyncManager to send when the network comes back.
    /// </summary>
    public class DemoDriverManager : IDemoDriverManager
    {
        private readonly IDriverManager _driverManager;
        private readonly IAssociationManager _associationManager;
        private readonly IAppSettingsManager _appSettingsManager;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly IWebServiceRequestManager _requestManager;
        private readonly ILogger _logger;

        private ILogbookSyncManager _syncManager;

        public DemoDriverManager(IDriverManager driverManager, IAssociationManager associationManager, IAppSettingsManager appSettingsManager, IAppConfigurationManager appConfigurationManager, IWebServiceRequestManager requestManager, ILogger logger)
        {
            _driverManager = driverManager;
            _associationManager = associationManager;
            _appSettingsManager = appSettingsManager;
            _appConfigurationManager = appConfigurationManager;
            _requestManager = requestManager;
            _logger = logger;
        }

        public bool IsDemoDriver => _appSettingsManager.GetIsInDemoDriverMode();

        public IDriverModel DemoDriver => _driverManager.GetAllLocalDrivers().FirstOrDefault(d => d.IsDemoDriver);

        /// <summary>
        /// The driver is the one the demo server gives for these details. The depot of the chosen
        /// region is told at once when it can be reached, else later.
        /// </summary>
        public async Task SignUpAsync(string firstName, string lastName, string email, string countryCode)
        {
            _appConfigurationManager.CurrentUrlLookupCode = countryCode;

            var demoDriver = (await new WebServiceManagerDemoDriver(firstName, lastName, email).GetLogbookDriverAsync(0)).Data.Driver;
            _driverManager.SaveDriver(demoDriver);

            _associationManager.ActivateDeviceForDemoDriver();
            await _appSettingsManager.SaveIsInDemoDriverModeAsync(true);
            ConfigureAppForDemoDriver();

            await ExecuteSignUpWebRequestAsync();
        }

        /// <summary>
        /// The depot answers with the id it gives the demo driver.
        /// </summary>
        public async Task<bool> ExecuteSignUpWebRequestAsync()
        {
            var driver = DemoDriver;
            var response = await PostToDepotAsync("demodriver/signup", new DemoDriverSignUpRequest
            {
                Email = driver.EmailAddress,
                FirstName = driver.FirstName,
                LastName = driver.LastName
            });
            if (response == null)
            {
                return false;
            }

            driver.DemoDriverId = response.Id;
            driver.HasDemoDriverBeenSyncedToDepot = true;
            _driverManager.SaveDriver(driver);
            return true;
        }

        /// <summary>
        /// The details are kept on the driver with the request pending; it is sent once the
        /// sign-up has reached the depot.
        /// </summary>
        public async Task<bool> RequestMoreInformationAsync(string cellNumber, string zipCode, string organizationName)
        {
            var driver = DemoDriver;
            driver.CellNumber = cellNumber;
            driver.ZipCode = zipCode;
            driver.OrganizationName = organizationName;
            driver.RequestedInformationState = RequestedInformationStates.RequestPending;
            _driverManager.SaveDriver(driver);

            if (!driver.HasDemoDriverBeenSyncedToDepot && !await ExecuteSignUpWebRequestAsync())
            {
                return false;
            }

            driver = DemoDriver;
            var response = await PostToDepotAsync("demodriver/requestinformation", new DemoDriverSignUpRequest
            {
                Id = driver.DemoDriverId,
                Email = driver.EmailAddress,
                FirstName = driver.FirstName,
                LastName = driver.LastName,
                Organisation = organizationName,
                Phone = cellNumber,
                ZipCode = zipCode
            });
            if (response == null)
            {
                return false;
            }

            driver.RequestedInformationState = RequestedInformationStates.Requested;
            _driverManager.SaveDriver(driver);
            return true;
        }

        public Task<HttpResponseMessage> DownloadPublicRulesWebRequestAsync()
        {
            return _requestManager.ExecuteGeneralAPIRequestAsync(_appConfigurationManager.BaseServerUrl + "rulesets/public", "GET");
        }

        /// <summary>
        /// Server calls are answered by the demo server for the stored demo driver, and the demo
        /// sync manager retries what has not reached the depot.
        /// </summary>
        public void ConfigureAppForDemoDriver()
        {
            var driver = DemoDriver;
            Mvx.RegisterSingleton<IWebServiceManager>(new WebServiceManagerDemoDriver(driver.FirstName, driver.LastName, driver.EmailAddress));

            _syncManager?.Dispose();
            _syncManager = new DemoDriverLogbookSyncManager(Mvx.Resolve<IMvxMessenger>(), this);
            Mvx.RegisterSingleton(_syncManager);
        }

        /// <summary>
        /// Leaves demo mode: server calls go to the fleet's server from now on.
        /// </summary>
        public async Task SetUpAppForGarrotoDriverAsync()
        {
            _syncManager?.Dispose();
            _syncManager = null;
            await _appSettingsManager.SaveIsInDemoDriverModeAsync(false);
            Mvx.RegisterSingleton<IWebServiceManager>(Mvx.IocConstruct<WebServiceManager>());
        }

        /// <summary>
        /// The depot's answer, or null when it could not be reached or refused the request.
        /// </summary>
        private async Task<DemoDriverSignUpRequest> PostToDepotAsync(string path, DemoDriverSignUpRequest request)
        {
            try
            {
                var response = await _requestManager.ExecuteGarrotoAPIRequestAsync(_appConfigurationManager.BaseServerUrl + path, "POST",
                    JsonConvert.SerializeObject(request), null, 60000, null, GetType().Assembly.GetName().Version.ToString());
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<DemoDriverSignUpRequest>(await response.Content.ReadAsStringAsync()) ?? new DemoDriverSignUpRequest();
                }
                _logger.LogMessage($"Demo driver {path} refused: {(int)response.StatusCode}", LogLevel.Warn, nameof(DemoDriverManager));
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is JsonException)
            {
                _logger.LogMessage($"Demo driver {path} not sent: {e.Message}", LogLevel.Warn, nameof(DemoDriverManager));
            }
            return null;
        }
    }
}
