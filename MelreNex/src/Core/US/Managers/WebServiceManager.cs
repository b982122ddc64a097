/*
 * Sends each server call as an HTTP request built from a method, a path appended to the configured
 * base server URL and an optional body serialized to JSON, and then reads the answer into a result
 * model. Every call except GetSevenDayLogFileUrls and HttpClientRequestAsync passes through
 * SendAsync, either directly or through GetDataAsync (one object, with the raw JSON kept) or
 * GetDataSetAsync (a list). The synchronous methods block on that async path through Wait. The
 * auth key comes from the active association unless a caller supplies one. SendAsync reports
 * failed answers and the exception kinds it catches inside the result, and ExportDatabase turns
 * such a failure into an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MelreNex.Core.US.Http.Requests;
using MelreNex.Core.US.Http.Responses;
using MelreNex.Core.US.Interpreter;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.Driver;
using MelreNex.US.Exceptions;
using MelreNex.US.Http;
using MelreNex.US.Insights;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using MelreNex.US.WebService;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The server connection of a device paired with a fleet: each call is a JSON request to the
    /// server of the chosen region, sent with the pairing's auth key, and its answer is read into
    /// the result models.
    /// </summary>
    public class WebServiceManager : WebServiceManagerBase
    {
        /// <summary>
        /// Timeout handed to the request manager when a caller gives none. It has the same value as
        /// the literal default of HttpClientRequestAsync in the base class.
        /// </summary>
        private const int DefaultTimeout = 60000;

        private readonly IAssociationManager _associationManager;

        public WebServiceManager(ILogger logger, IWebServiceRequestManager requestManager, IAppConfigurationManager appConfigurationManager, IInsightsUtils insightsUtils, IAssociationManager associationManager)
            : base(logger, requestManager, appConfigurationManager, insightsUtils)
        {
            _associationManager = associationManager;
        }

        /// <summary>
        /// The assembly version is sent with every request, so the server sees the build that made
        /// the call.
        /// </summary>
        private static string AppVersion => typeof(WebServiceManager).Assembly.GetName().Version.ToString();

        /// <summary>
        /// This is null when there is no active association, and then requests go out with no auth
        /// key unless the caller passes one.
        /// </summary>
        private string AuthInfo => _associationManager.GetActiveAssociation()?.AuthenticationToken;

        /// <summary>
        /// The server answers with the new activation; it is marked active for this device and
        /// keeps the auth key it was made with.
        /// </summary>
        public override async Task<WebServiceResultDataModel<DeviceActivationModel>> ActivateDeviceAsync(string authToken)
        {
            // The device id is read once, so the stored activation carries the same id that was
            // sent.
            var deviceId = DeviceManager.DeviceID;
            // The new token is passed as authInfo, so this request uses it instead of the active
            // association's key.
            var result = await GetDataAsync<DeviceActivationModel>("POST", "device/activate", new DeviceActivationModel { DeviceID = deviceId, AuthenticationToken = authToken }, authToken);
            // Only a successful answer is completed locally. A failed result is returned with
            // whatever Data the model was created with.
            if (result.WebServiceResult.Success)
            {
                result.Data.DeviceID = deviceId;
                result.Data.AuthenticationToken = authToken;
                result.Data.IsActive = true;
                // The timestamp comes from the time manager, which is resolved from the MvvmCross
                // container at the moment of the call.
                result.Data.Timestamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
            }
            return result;
        }

        public override WebServiceResultDataModel<UpdateModel> CheckForUpdate(string versionName)
        {
            // A null version is sent as an empty value. The value is escaped, so "1.2 beta"
            // becomes "1.2%20beta".
            return Wait(GetDataAsync<UpdateModel>("GET", "app/update?version=" + Uri.EscapeDataString(versionName ?? "")));
        }

        public override Task<WebServiceResultDataModel<DriverLoginResponse>> CheckIfDriverLoggedInToAnyDeviceAsync(long driverId)
        {
            return GetDataAsync<DriverLoginResponse>("GET", $"drivers/{driverId}/session");
        }

        public override void ExportDatabase(string recipientEmail, byte[] exportedDatabase, string feedback, bool isUserFeedback, long? driverId)
        {
            // The database bytes travel as Base64 inside the JSON body. The answer body is ignored
            // because readJson is null, so only Success counts.
            var result = Wait(SendAsync("POST", "device/export", new { recipientEmail, database = Convert.ToBase64String(exportedDatabase), feedback, isUserFeedback, driverId }, null));
            if (!result.Success)
            {
                throw new ExportDbException(result.WebServiceErrorMessage);
            }
        }

        public override WebServiceResultDataModel<LogbookPeriod> GetActiveRemoteLogbookPeriodByDriverAndDate(long driverId)
        {
            return Wait(GetDataAsync<LogbookPeriod>("GET", $"logbook/{driverId}/periods/active"));
        }

        public override WebServiceResultDataSetModel<DriverModel> GetDrivers(string query)
        {
            // The query is appended unescaped, so the caller must pass it already encoded.
            return Wait(GetDataSetAsync<DriverModel>("GET", "drivers?" + query));
        }

        public override Task<WebServiceResultDataModel<DriverAndSettingsModel>> GetLogbookDriverAsync(long driverId)
        {
            return GetDataAsync<DriverAndSettingsModel>("GET", $"drivers/{driverId}");
        }

        public override WebServiceResultDataModel<List<DriverLoginItemModel>> GetLogbookDriversNames(string query)
        {
            return Wait(GetDataAsync<List<DriverLoginItemModel>>("GET", "drivers/names?" + query));
        }

        public override WebServiceResultDataSetModel<LogbookEntry> GetLogbookEntriesForPeriod(LogbookPeriod period)
        {
            return Wait(GetDataSetAsync<LogbookEntry>("GET", $"logbook/periods/{period.Id}/entries"));
        }

        public override Task<WebServiceResultDataModel<LogbookRollingListModel>> GetLogbookRollingListAsync(long? driverId, DateTime startDateUtc, DateTime? endDateUtc = null)
        {
            // Both dates are escaped after formatting, because the formatted text may contain
            // characters that are reserved in a URL.
            var query = "start=" + Uri.EscapeDataString(startDateUtc.ToIso8601Format());
            if (endDateUtc.HasValue)
            {
                query += "&end=" + Uri.EscapeDataString(endDateUtc.Value.ToIso8601Format());
            }
            return GetDataAsync<LogbookRollingListModel>("GET", $"logbook/{driverId}/rollinglist?{query}");
        }

        public override WebServiceResultDataSetModel<LogbookViolation> GetLogbookViolationsForPeriod(LogbookPeriod period)
        {
            return Wait(GetDataSetAsync<LogbookViolation>("GET", $"logbook/periods/{period.Id}/violations"));
        }

        public override WebServiceResultDataSetModel<MessageModel> GetMessagesByQueryString(string query)
        {
            return Wait(GetDataSetAsync<MessageModel>("GET", "messages?" + query));
        }

        public override async Task<WebServiceResultDataModel<DateTime>> GetServerTimeAsync()
        {
            var result = new WebServiceResultDataModel<DateTime>();
            // A missing server value becomes default(DateTime). An empty body leaves Data at its
            // default while Success is still true.
            result.WebServiceResult = await SendAsync("GET", "time", null, json => result.Data = JsonConvert.DeserializeObject<TimeResponse>(json).Value ?? default(DateTime));
            return result;
        }

        /// <summary>
        /// Uploads the newest seven files of the log folder and gives the addresses they were
        /// stored under.
        /// </summary>
        public override List<string> GetSevenDayLogFileUrls(Func<string, string[]> getFiles, Func<string, byte[]> readFileData, Func<string, string, byte[], string> uploadFile)
        {
            // The log folder is the folder that holds the logger's current file.
            var logFolder = Path.GetDirectoryName(Logger.GetFilePath());
            // The seven paths that sort last as strings are uploaded, one at a time as ToList
            // enumerates. Uploads that return null or empty are dropped, so the list can hold
            // fewer than seven addresses.
            return getFiles(logFolder).OrderByDescending(f => f).Take(7)
                .Select(f => uploadFile(AppConfigurationManager.BaseServerUrl + "device/logs", Path.GetFileName(f), readFileData(f)))
                .Where(url => !string.IsNullOrEmpty(url))
                .ToList();
        }

        public override WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query)
        {
            // Uses the default timeout for callers that don't pick one.
            return GetVehicles(query, DefaultTimeout);
        }

        public override WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query, int timeout)
        {
            return Wait(GetDataSetAsync<VehicleModel>("GET", "vehicles?" + query, null, timeout));
        }

        public override Task<HttpResponseMessage> HttpClientRequestAsync(string url, string method, string jsonString = "", Dictionary<string, string> extraHeaders = null, int timeout = DefaultTimeout)
        {
            // The url is used as given, not joined to the base server URL. The auth key and app
            // version are still added.
            return RequestManager.ExecuteGarrotoAPIRequestAsync(url, method, jsonString, extraHeaders, timeout, AuthInfo, AppVersion);
        }

        public override Task<WebServiceResultDataModel<DriverLoginResponse>> LogbookDriverLoginLogoutAsync(long driverId, LogbookEventType eventType, bool isForceLogin = false)
        {
            // The event type is sent as its enum name, not its number.
            return GetDataAsync<DriverLoginResponse>("POST", $"drivers/{driverId}/session", new { eventType = eventType.ToString(), isForceLogin, deviceId = DeviceManager.DeviceID });
        }

        public override Task<WebServiceResultDataModel<DeviceActivationModel>> RefreshActivationAsync()
        {
            return GetDataAsync<DeviceActivationModel>("POST", "device/activation", new { deviceId = DeviceManager.DeviceID });
        }

        public override WebServiceResultDataSetModel<SendMessageResultModel> SendAllMessages(List<MessageModel> messagesToSend)
        {
            return Wait(GetDataSetAsync<SendMessageResultModel>("POST", "messages", messagesToSend));
        }

        /// <summary>
        /// Sends the app's log file, where the errors are written.
        /// </summary>
        public override WebServiceResultModel SendApplicationErrorsToServer()
        {
            var log = Logger.SafeReadLogFile(Logger.GetFilePath());
            // The log is sent Base64-encoded in a JSON body, and the answer body is ignored.
            return Wait(SendAsync("POST", "device/errors", new { log = Convert.ToBase64String(log) }, null));
        }

        public override WebServiceResultModel SyncInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems)
        {
            return Wait(SendAsync("POST", "inspections", new { inspection, items = inspectionItems }, null));
        }

        public override WebServiceResultDataSetModel<LogbookEntry> SyncLogbookEntries(long? driverId, List<LogbookEntry> entriesToSend)
        {
            var result = new WebServiceResultDataSetModel<LogbookEntry>();
            // Entries and violations share one sync endpoint and one SyncRequest. Each method
            // fills only its own list in the request and reads back only that list from
            // SyncResponse.
            result.WebServiceResult = Wait(SendAsync("POST", $"logbook/{driverId}/sync", new SyncRequest { Entries = entriesToSend }, json => result.DataSet = JsonConvert.DeserializeObject<SyncResponse>(json).Entries));
            return result;
        }

        public override Task<WebServiceResultDataSetModel<LogbookRulesetUserEvent>> SyncLogbookRulesetUserEventsAsync(long? driverId, List<LogbookRulesetUserEvent> rulesetUserEventsToSend)
        {
            return GetDataSetAsync<LogbookRulesetUserEvent>("POST", $"logbook/{driverId}/rulesetevents", new SyncRequest { RulesetUserEvents = rulesetUserEventsToSend });
        }

        public override Task<WebServiceResultModel> SyncLogbookSnapshotAsync(LogbookSnapshotModel snapshot, List<LogbookSnapshotActivityModel> entriesToSend)
        {
            return SendAsync("POST", "logbook/snapshots", new { snapshot, activities = entriesToSend }, null);
        }

        public override WebServiceResultDataSetModel<LogbookViolation> SyncLogbookViolations(long? driverId, List<LogbookViolation> violationsToSend)
        {
            var result = new WebServiceResultDataSetModel<LogbookViolation>();
            result.WebServiceResult = Wait(SendAsync("POST", $"logbook/{driverId}/sync", new SyncRequest { Violations = violationsToSend }, json => result.DataSet = JsonConvert.DeserializeObject<SyncResponse>(json).Violations));
            return result;
        }

        public override Task<WebServiceResultDataSetModel<MessageModel>> UpdateMessagesRemoteStatusAsync(List<MessageModel> messagesForUpdate)
        {
            return GetDataSetAsync<MessageModel>("PUT", "messages/status", messagesForUpdate);
        }

        public override Task<WebServiceResultModel> UpdateNotificationIdAsync(string notificationId)
        {
            return SendAsync("PUT", "device/notification", new { deviceId = DeviceManager.DeviceID, registrationId = notificationId }, null);
        }

        public override WebServiceResultDataModel<SettingsModel> UpdateSettings()
        {
            return Wait(GetDataAsync<SettingsModel>("GET", "device/settings"));
        }

        /// <summary>
        /// Tells the depot the driver's duty status and the time left on the main counters; true
        /// when the depot took it.
        /// </summary>
        public override async Task<bool> UpdateDepotWithLogbookRunningStatus(Func<ILogbookEntry, string> toDutyStatus, long driverId, RuleStateUpdatedMessage executorResult, LogbookEntry currentDutyStatus)
        {
            // Each field is null when its source is missing. Times left are TotalMinutes as a
            // double, so 1 hour 30 minutes 30 seconds is sent as 90.5.
            var status = new
            {
                dutyStatus = currentDutyStatus == null ? null : toDutyStatus(currentDutyStatus),
                statusTimeStamp = currentDutyStatus?.EntryTimeStamp,
                drivingTimeLeft = executorResult?.DrivingTimeLeft?.TimeRemaining.TotalMinutes,
                drivingWindowLeft = executorResult?.DrivingWindowLeft?.TimeRemaining.TotalMinutes,
                dutyPeriodTimeLeft = executorResult?.DutyPeriodTimeLeft?.TimeRemaining.TotalMinutes
            };
            // Any failure collapses to false, and no status or message reaches the caller.
            return (await SendAsync("POST", $"logbook/{driverId}/status", status, null)).Success;
        }

        /// <summary>
        /// T needs a parameterless constructor. authInfo overrides the active association's key for
        /// this one call.
        /// </summary>
        private async Task<WebServiceResultDataModel<T>> GetDataAsync<T>(string method, string path, object body = null, string authInfo = null) where T : new()
        {
            var result = new WebServiceResultDataModel<T>();
            // The raw JSON is kept next to the parsed object, so callers can read fields that T
            // does not map.
            result.WebServiceResult = await SendAsync(method, path, body, json =>
            {
                result.Json = json;
                result.Data = JsonConvert.DeserializeObject<T>(json);
            }, DefaultTimeout, authInfo);
            return result;
        }

        /// <summary>
        /// This helper has no authInfo parameter, so list calls always use the active association's
        /// key.
        /// </summary>
        private async Task<WebServiceResultDataSetModel<T>> GetDataSetAsync<T>(string method, string path, object body = null, int timeout = DefaultTimeout)
        {
            var result = new WebServiceResultDataSetModel<T>();
            result.WebServiceResult = await SendAsync(method, path, body, json => result.DataSet = JsonConvert.DeserializeObject<List<T>>(json), timeout);
            return result;
        }

        /// <summary>
        /// Sends one request to the region's server and hands a successful answer's JSON to
        /// readJson. A failed answer keeps its status code and text; a request that cannot be
        /// made or read is reported, never thrown.
        /// </summary>
        private async Task<WebServiceResultModel> SendAsync(string method, string path, object body, Action<string> readJson, int timeout = DefaultTimeout, string authInfo = null)
        {
            var result = new WebServiceResultModel();
            try
            {
                // With no body, an empty string is sent instead of the JSON text "null".
                var json = body == null ? string.Empty : JsonConvert.SerializeObject(body);
                // ConfigureAwait(false) stops the continuation from needing the caller's context.
                // Without it, a synchronous method blocking in Wait on that context could
                // deadlock.
                var response = await RequestManager.ExecuteGarrotoAPIRequestAsync(AppConfigurationManager.BaseServerUrl + path, method, json, null, timeout, authInfo ?? AuthInfo, AppVersion).ConfigureAwait(false);
                // The body is read before the status is checked, so a failed answer can keep the
                // server's text as its error message.
                var responseJson = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The mapped status is set for both successful and failed answers.
                result.WebServiceResultStatus = ToResultStatus(response.StatusCode);
                if (!response.IsSuccessStatusCode)
                {
                    result.WebServiceErrorCode = (int)response.StatusCode;
                    result.WebServiceErrorMessage = responseJson;
                    return result;
                }

                // An empty body skips readJson, yet the call still counts as a success.
                if (!string.IsNullOrEmpty(responseJson))
                {
                    // readJson runs inside the try block, so a JsonException thrown by
                    // deserialization is caught below and leaves Success false.
                    readJson?.Invoke(responseJson);
                }
                result.Success = true;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is JsonException)
            {
                // Bad JSON is reported as a method fault. Otherwise the connection state decides
                // between a response error and an offline device. Any other kind of exception is
                // not caught here and reaches the caller.
                result.WebServiceResultStatus = e is JsonException ? WebServiceResultStatus.MethodException
                    : IsOnline ? WebServiceResultStatus.ResponseError : WebServiceResultStatus.DeviceOffline;
                result.WebServiceErrorMessage = e.Message;
                Logger.LogMessage($"{method} {path} failed: {e.Message}", LogLevel.Error, nameof(WebServiceManager));
            }
            return result;
        }

        /// <summary>
        /// Maps the HTTP status to the app's result status. The five named codes get their own
        /// statuses, and every other code is split at 300.
        /// </summary>
        private static WebServiceResultStatus ToResultStatus(HttpStatusCode statusCode)
        {
            switch (statusCode)
            {
                case HttpStatusCode.Created:
                    return WebServiceResultStatus.Created;
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.Forbidden:
                    return WebServiceResultStatus.Unauthorized;
                case HttpStatusCode.Conflict:
                    return WebServiceResultStatus.DriverAlreadyAssociatedWithDevice;
                case HttpStatusCode.UpgradeRequired:
                    return WebServiceResultStatus.MandatoryUpdate;
                case HttpStatusCode.ServiceUnavailable:
                    return WebServiceResultStatus.ServerDowntime;
            }
            // Examples: 200 and 204 give SuccessfullyCompleted, and 404 or 500 give ResponseError.
            return (int)statusCode < 300 ? WebServiceResultStatus.SuccessfullyCompleted : WebServiceResultStatus.ResponseError;
        }

        /// <summary>
        /// Blocks the calling thread until the task ends. GetResult rethrows the task's own
        /// exception rather than wrapping it in an AggregateException.
        /// </summary>
        private static T Wait<T>(Task<T> task)
        {
            return task.GetAwaiter().GetResult();
        }
    }
}
