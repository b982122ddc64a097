/*
 * Declares the calls to the fleet server. Most calls return wrapper models that carry a
 * WebServiceResult success status beside a single Data payload or a DataSet list. Some calls are
 * synchronous and others return Tasks. Query calls take a query string that the caller has already
 * built, as DriverManager does with "orgId=…".
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using MelreNex.Core.US.Interpreter;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Association;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.Logbook;
using MelreNex.US.Vehicle;

namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// The calls to the fleet server, one member a call.
    /// </summary>
    public interface IWebServiceManager
    {
        bool IsOnline { get; }
        Task<WebServiceResultDataModel<DeviceActivationModel>> ActivateDeviceAsync(string authToken);
        WebServiceResultDataModel<UpdateModel> CheckForUpdate(string versionName);
        Task<WebServiceResultDataModel<DriverLoginResponse>> CheckIfDriverLoggedInToAnyDeviceAsync(long driverId);
        /// <summary>
        /// The exported database arrives as raw bytes, and driverId may be null when no driver is
        /// attached.
        /// </summary>
        void ExportDatabase(string recipientEmail, byte[] exportedDatabase, string feedback, bool isUserFeedback, long? driverId);
        WebServiceResultDataModel<LogbookPeriod> GetActiveRemoteLogbookPeriodByDriverAndDate(long driverId);
        WebServiceResultDataSetModel<DriverModel> GetDrivers(string query);
        Task<WebServiceResultDataModel<DriverAndSettingsModel>> GetLogbookDriverAsync(long driverId);
        WebServiceResultDataModel<List<DriverLoginItemModel>> GetLogbookDriversNames(string query);
        WebServiceResultDataSetModel<LogbookEntry> GetLogbookEntriesForPeriod(LogbookPeriod period);
        /// <summary>
        /// A null endDateUtc leaves the range open at the end.
        /// </summary>
        Task<WebServiceResultDataModel<LogbookRollingListModel>> GetLogbookRollingListAsync(long? driverId, DateTime startDateUtc, DateTime? endDateUtc = null);
        WebServiceResultDataSetModel<LogbookViolation> GetLogbookViolationsForPeriod(LogbookPeriod period);
        WebServiceResultDataSetModel<MessageModel> GetMessagesByQueryString(string query);
        Task<WebServiceResultDataModel<DateTime>> GetServerTimeAsync();
        /// <summary>
        /// The caller passes delegates that list files, read their bytes and upload them, so all
        /// file access stays with the caller; the result is a list of strings.
        /// </summary>
        List<string> GetSevenDayLogFileUrls(Func<string, string[]> getFiles, Func<string, byte[]> readFileData, Func<string, string, byte[], string> uploadFile);
        WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query);
        /// <summary>
        /// This overload takes an explicit timeout; the other leaves the timeout to the
        /// implementation.
        /// </summary>
        WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query, int timeout);
        /// <summary>
        /// A raw HTTP call: the body defaults to an empty string, a null extraHeaders adds no
        /// headers, and the timeout defaults to 60000.
        /// </summary>
        Task<HttpResponseMessage> HttpClientRequestAsync(string url, string method, string jsonString = "", Dictionary<string, string> extraHeaders = null, int timeout = 60000);
        /// <summary>
        /// One call serves both login and logout, chosen by eventType; isForceLogin defaults to
        /// false.
        /// </summary>
        Task<WebServiceResultDataModel<DriverLoginResponse>> LogbookDriverLoginLogoutAsync(long driverId, LogbookEventType eventType, bool isForceLogin = false);
        Task<WebServiceResultDataModel<DeviceActivationModel>> RefreshActivationAsync();
        WebServiceResultDataSetModel<SendMessageResultModel> SendAllMessages(List<MessageModel> messagesToSend);
        WebServiceResultModel SendApplicationErrorsToServer();
        WebServiceResultModel SyncInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems);
        /// <summary>
        /// The driver id may be null, and the result lists entries returned by the server.
        /// </summary>
        WebServiceResultDataSetModel<LogbookEntry> SyncLogbookEntries(long? driverId, List<LogbookEntry> entriesToSend);
        Task<WebServiceResultDataSetModel<LogbookRulesetUserEvent>> SyncLogbookRulesetUserEventsAsync(long? driverId, List<LogbookRulesetUserEvent> rulesetUserEventsToSend);
        Task<WebServiceResultModel> SyncLogbookSnapshotAsync(LogbookSnapshotModel snapshot, List<LogbookSnapshotActivityModel> entriesToSend);
        WebServiceResultDataSetModel<LogbookViolation> SyncLogbookViolations(long? driverId, List<LogbookViolation> violationsToSend);
        Task<WebServiceResultDataSetModel<MessageModel>> UpdateMessagesRemoteStatusAsync(List<MessageModel> messagesForUpdate);
        Task<WebServiceResultModel> UpdateNotificationIdAsync(string notificationId);
        WebServiceResultDataModel<SettingsModel> UpdateSettings();
        /// <summary>
        /// The caller supplies the function that turns an entry into the duty status string sent,
        /// along with the rule state message and the current duty status entry.
        /// </summary>
        Task<bool> UpdateDepotWithLogbookRunningStatus(Func<ILogbookEntry, string> toDutyStatus, long driverId, RuleStateUpdatedMessage executorResult, LogbookEntry currentDutyStatus);
    }
}
