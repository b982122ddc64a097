/*
 * Stands in for the networked web service when the app runs with a demo driver: no override here
 * calls the base class or sends a request, and each one either returns a result built in memory or
 * throws NotSupportedException. The name and email passed to the constructor are kept in read-only
 * fields and reappear only in the driver record returned by GetLogbookDriverAsync. Successful
 * answers are result models whose WebServiceResultStatus is set to Success, so callers take their
 * normal success path. The base-class dependencies come from the MvvmCross container at
 * construction, so that container must be set up before an instance is created.
 */
using MelreNex.Core.US.Http;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.Insights;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using MelreNex.US.WebService;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// Only login, driver lookup, server time, update check, the plain vehicle query, the raw HTTP
    /// call and the depot status upload give an answer; every other member throws
    /// NotSupportedException, so a caller reaching them in demo mode gets an exception rather than
    /// a failed result model.
    /// </summary>
    public class WebServiceManagerDemoDriver : WebServiceManagerBase
    {
        /// <summary>
        /// Copied into the DriverModel built by GetLogbookDriverAsync; nothing else reads these.
        /// </summary>
        private readonly string _firstName;
        private readonly string _lastName;
        private readonly string _emailAddress;

		/// <summary>
		/// The four base dependencies are resolved here rather than injected, so each must already
		/// be registered with Mvx before this constructor runs.
		/// </summary>
		public WebServiceManagerDemoDriver(string firstName, string lastName, string emailAddress) : base(Mvx.Resolve<ILogger>(), Mvx.Resolve<IWebServiceRequestManager>(), Mvx.Resolve<IAppConfigurationManager>(), Mvx.Resolve<IInsightsUtils>())
		{
            _firstName = firstName;
            _lastName = lastName;
            _emailAddress = emailAddress;
        }

		/// <summary>
		/// Reports the manager as offline regardless of connectivity, even though several calls
		/// below report Success.
		/// </summary>
		public override bool IsOnline => false;

        public override WebServiceResultDataModel<UpdateModel> CheckForUpdate(string versionName)
        {
            // The nested WebServiceResult initializer has no new, so it sets the status on the
            // instance the result model already holds; if that model ever left WebServiceResult
            // null, this line would throw NullReferenceException.
            return new WebServiceResultDataModel<UpdateModel>
            {
                Data = new UpdateModel
                {
                    Status = Core.US.Enums.UpdateStatus.Supported
                },
                WebServiceResult =
                {
                    WebServiceResultStatus = WebServiceResultStatus.Success
                }
            };
        }

        public override async Task<WebServiceResultDataModel<DriverLoginResponse>> CheckIfDriverLoggedInToAnyDeviceAsync(long driverId)
        {
            // Data is a DriverLoginResponse with only its default values, wrapped in a completed
            // task and awaited straight away, so the call finishes synchronously.
            return await Task.FromResult(new WebServiceResultDataModel<DriverLoginResponse>
            {
                Data = new DriverLoginResponse(),
                WebServiceResult =
                {
                    WebServiceResultStatus = WebServiceResultStatus.Success
                }
            });
        }
		
        public override void ExportDatabase(string recipientEmail, byte[] exportedDatabase, string feedback, bool isUserFeedback, long? driverId)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataModel<LogbookPeriod> GetActiveRemoteLogbookPeriodByDriverAndDate(long driverId)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<DriverModel> GetDrivers(string query)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultDataModel<DriverAndSettingsModel>> GetLogbookDriverAsync(long driverId)
        {
            // Only FirstName, LastName and EmailAddress vary per instance; Pin, LicenseNo and
            // DepotId are fixed literals, IsDemoDriver is set to true, and Settings is left
            // unassigned on the returned model.
            var driverModel = new DriverAndSettingsModel
			{
                Driver = new DriverModel
                {
                    Pin = "$2a$04$qpDw49Y6qH6G2Gh7Z6sm/egUI5gn9LTabbbLvDIeH7Y2Tsl5cA/6a",
                    FirstName = _firstName,
                    LastName = _lastName,
                    EmailAddress = _emailAddress,
                    IsDemoDriver = true,
                    LicenseNo = "OR-12345",
                    DepotId = 123123123
                }
            };

            var result = new WebServiceResultDataModel<DriverAndSettingsModel>
            {
                Data = driverModel,
                WebServiceResult =
                {
                    WebServiceResultStatus = WebServiceResultStatus.Success
                }
            };

            // Task.FromResult hands back an already completed task, so an await on it continues
            // without yielding.
            return Task.FromResult(result);
        }

        public override WebServiceResultDataModel<List<DriverLoginItemModel>> GetLogbookDriversNames(string query)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<LogbookEntry> GetLogbookEntriesForPeriod(LogbookPeriod period)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultDataModel<LogbookRollingListModel>> GetLogbookRollingListAsync(long? driverId, DateTime startDateUtc, DateTime? endDateUtc = null)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<LogbookViolation> GetLogbookViolationsForPeriod(LogbookPeriod period)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<MessageModel> GetMessagesByQueryString(string query)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultDataModel<DateTime>> GetServerTimeAsync()
        {
            // The "server" time is the local ITimeManager's UTC clock, resolved from the container
            // on each call.
            var result = new WebServiceResultDataModel<DateTime>
            {
                Data = Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc,
                WebServiceResult =
                {
                    WebServiceResultStatus = WebServiceResultStatus.Success
                }
            };

            return Task.FromResult(result);
        }

        public override List<string> GetSevenDayLogFileUrls(Func<string, string[]> getFiles, Func<string, byte[]> readFileData, Func<string, string, byte[], string> uploadFile)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query)
        {
			// The query is ignored and an empty list is returned with Success, so callers see no
			// vehicles instead of an error; the overload taking a timeout throws instead.
			return new WebServiceResultDataSetModel<VehicleModel>
			{
				DataSet = new List<VehicleModel>(),
				WebServiceResult =
				{
					WebServiceResultStatus = WebServiceResultStatus.Success
				}
			};
        }

        public override WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query, int timeout)
        {
            throw new NotSupportedException();
        }

        public override Task<HttpResponseMessage> HttpClientRequestAsync(string url, string method, string jsonString = "", Dictionary<string, string> extraHeaders = null, int timeout = 60000)
        {
            // Any url, method, body or headers give the same completed response with status 500
            // and no content set, so callers that check the status code take their failure path.
            var response = new HttpResponseMessage
            {
                StatusCode = System.Net.HttpStatusCode.InternalServerError
            };

            return Task.FromResult(response);
        }

        public override Task<WebServiceResultDataModel<DriverLoginResponse>> LogbookDriverLoginLogoutAsync(long driverId, LogbookEventType eventType, bool isForceLogin = false)
        {
            // Unlike CheckIfDriverLoggedInToAnyDeviceAsync, which returns a default
            // DriverLoginResponse, this sets Success to true for any driver id, event type or
            // force flag.
            var result = new WebServiceResultDataModel<DriverLoginResponse>
            {
                Data = new DriverLoginResponse
                {
                    Success = true
                },
                WebServiceResult =
                {
                    WebServiceResultStatus = WebServiceResultStatus.Success
                }
            };

            return Task.FromResult(result);
        }

        /// <summary>
        /// This and ParseGetVehiclesJson are plain public methods rather than overrides, and both
        /// throw whatever JSON is passed.
        /// </summary>
        public int ParseGetDriversJson(JObject responseJson, WebServiceResultDataSetModel<DriverModel> results)
        {
            throw new NotSupportedException();
        }

        public int ParseGetVehiclesJson(JObject responseJson, WebServiceResultDataSetModel<VehicleModel> results)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultDataModel<DeviceActivationModel>> RefreshActivationAsync()
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<SendMessageResultModel> SendAllMessages(List<MessageModel> messagesToSend)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultModel SendApplicationErrorsToServer()
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultModel SyncInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<LogbookEntry> SyncLogbookEntries(long? driverId, List<LogbookEntry> entriesToSend)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultDataSetModel<Core.US.Interpreter.LogbookRulesetUserEvent>> SyncLogbookRulesetUserEventsAsync(long? driverId, List<Core.US.Interpreter.LogbookRulesetUserEvent> rulesetUserEventsToSend)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultModel> SyncLogbookSnapshotAsync(LogbookSnapshotModel snapshot, List<LogbookSnapshotActivityModel> entriesToSend)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataSetModel<LogbookViolation> SyncLogbookViolations(long? driverId, List<LogbookViolation> violationsToSend)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultDataSetModel<MessageModel>> UpdateMessagesRemoteStatusAsync(List<MessageModel> messagesForUpdate)
        {
            throw new NotSupportedException();
        }

        public override Task<WebServiceResultModel> UpdateNotificationIdAsync(string notificationId)
        {
            throw new NotSupportedException();
        }

        public override WebServiceResultDataModel<SettingsModel> UpdateSettings()
        {
            throw new NotSupportedException();
        }

        public override Task<bool> UpdateDepotWithLogbookRunningStatus(Func<ILogbookEntry, string> toDutyStatus, long driverId, RuleStateUpdatedMessage executorResult, LogbookEntry currentDutyStatus)
        {
            // Only writes a log line; toDutyStatus, driverId, executorResult and currentDutyStatus
            // are not read.
            Logger.LogMessage("Demo driver fake upload to logbook running status");

            // Returns false instead of throwing, so callers get a completed result that reports
            // the upload did not succeed.
            return Task.FromResult(false);
        }
    }
}
