/*
 * Holds the four services shared by every server connection and exposes them to subclasses through
 * read-only properties. Almost every IWebServiceManager call is abstract, so each subclass
 * supplies its own behavior. IsOnline reads the device's connection state, and a subclass may
 * override it. ActivateDeviceAsync throws NotSupportedException unless a subclass overrides it.
 * The HTTP subclass uses RequestManager and AppConfigurationManager to build its requests and
 * Logger for failure messages and log file paths.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using MelreNex.Core.US.Interpreter;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.Insights;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Vehicle;
using MelreNex.US.WebService;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The base of the server connections: the HTTP one and the demo driver's. Each call is
    /// answered by the subclass.
    /// </summary>
    public abstract class WebServiceManagerBase : IWebServiceManager
    {
        /// <summary>
        /// Stores the given services as they are, with no null checks, so a null surfaces later at
        /// first use.
        /// </summary>
        protected WebServiceManagerBase(ILogger logger, IWebServiceRequestManager requestManager, IAppConfigurationManager appConfigurationManager, IInsightsUtils insightsUtils)
        {
            Logger = logger;
            RequestManager = requestManager;
            AppConfigurationManager = appConfigurationManager;
            InsightsUtils = insightsUtils;
        }

        /// <summary>
        /// The HTTP subclass writes request failures here and locates the log folder from its file
        /// path.
        /// </summary>
        protected ILogger Logger { get; }
        /// <summary>
        /// Sends the actual HTTP requests for subclasses.
        /// </summary>
        protected IWebServiceRequestManager RequestManager { get; }
        /// <summary>
        /// Supplies the base server URL that request paths are appended to.
        /// </summary>
        protected IAppConfigurationManager AppConfigurationManager { get; }
        protected IInsightsUtils InsightsUtils { get; }

        /// <summary>
        /// Whether the device has a network connection.
        /// </summary>
        public virtual bool IsOnline => DeviceManager.IsOnline;

        /// <summary>
        /// Only the server connection pairs a device; a demo pairing never calls this.
        /// </summary>
        public virtual Task<WebServiceResultDataModel<DeviceActivationModel>> ActivateDeviceAsync(string authToken)
        {
            // A subclass that pairs devices must override this, because the base always throws.
            throw new NotSupportedException();
        }

        public abstract WebServiceResultDataModel<UpdateModel> CheckForUpdate(string versionName);

        public abstract Task<WebServiceResultDataModel<DriverLoginResponse>> CheckIfDriverLoggedInToAnyDeviceAsync(long driverId);

        /// <summary>
        /// Returns nothing. The HTTP subclass reports failure by throwing ExportDbException.
        /// </summary>
        public abstract void ExportDatabase(string recipientEmail, byte[] exportedDatabase, string feedback, bool isUserFeedback, long? driverId);

        public abstract WebServiceResultDataModel<LogbookPeriod> GetActiveRemoteLogbookPeriodByDriverAndDate(long driverId);

        public abstract WebServiceResultDataSetModel<DriverModel> GetDrivers(string query);

        public abstract Task<WebServiceResultDataModel<DriverAndSettingsModel>> GetLogbookDriverAsync(long driverId);

        public abstract WebServiceResultDataModel<List<DriverLoginItemModel>> GetLogbookDriversNames(string query);

        public abstract WebServiceResultDataSetModel<LogbookEntry> GetLogbookEntriesForPeriod(LogbookPeriod period);

        /// <summary>
        /// A null end date leaves the range open-ended in the HTTP subclass, which then sends only
        /// a start.
        /// </summary>
        public abstract Task<WebServiceResultDataModel<LogbookRollingListModel>> GetLogbookRollingListAsync(long? driverId, DateTime startDateUtc, DateTime? endDateUtc = null);

        public abstract WebServiceResultDataSetModel<LogbookViolation> GetLogbookViolationsForPeriod(LogbookPeriod period);

        public abstract WebServiceResultDataSetModel<MessageModel> GetMessagesByQueryString(string query);

        public abstract Task<WebServiceResultDataModel<DateTime>> GetServerTimeAsync();

        /// <summary>
        /// File listing, reading and upload are passed in as delegates, so the subclass needs no
        /// file or upload code of its own.
        /// </summary>
        public abstract List<string> GetSevenDayLogFileUrls(Func<string, string[]> getFiles, Func<string, byte[]> readFileData, Func<string, string, byte[], string> uploadFile);

        public abstract WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query);

        /// <summary>
        /// Overload taking an explicit timeout. The one-argument form uses the default timeout in
        /// the HTTP subclass.
        /// </summary>
        public abstract WebServiceResultDataSetModel<VehicleModel> GetVehicles(string query, int timeout);

        /// <summary>
        /// C# takes a default value from the declaring type the caller uses, so a call through this
        /// base or the interface gets 60000 even when the override declares something else.
        /// </summary>
        public abstract Task<HttpResponseMessage> HttpClientRequestAsync(string url, string method, string jsonString = "", Dictionary<string, string> extraHeaders = null, int timeout = 60000);

        public abstract Task<WebServiceResultDataModel<DriverLoginResponse>> LogbookDriverLoginLogoutAsync(long driverId, LogbookEventType eventType, bool isForceLogin = false);

        public abstract Task<WebServiceResultDataModel<DeviceActivationModel>> RefreshActivationAsync();

        public abstract WebServiceResultDataSetModel<SendMessageResultModel> SendAllMessages(List<MessageModel> messagesToSend);

        public abstract WebServiceResultModel SendApplicationErrorsToServer();

        public abstract WebServiceResultModel SyncInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems);

        public abstract WebServiceResultDataSetModel<LogbookEntry> SyncLogbookEntries(long? driverId, List<LogbookEntry> entriesToSend);

        public abstract Task<WebServiceResultDataSetModel<LogbookRulesetUserEvent>> SyncLogbookRulesetUserEventsAsync(long? driverId, List<LogbookRulesetUserEvent> rulesetUserEventsToSend);

        public abstract Task<WebServiceResultModel> SyncLogbookSnapshotAsync(LogbookSnapshotModel snapshot, List<LogbookSnapshotActivityModel> entriesToSend);

        public abstract WebServiceResultDataSetModel<LogbookViolation> SyncLogbookViolations(long? driverId, List<LogbookViolation> violationsToSend);

        public abstract Task<WebServiceResultDataSetModel<MessageModel>> UpdateMessagesRemoteStatusAsync(List<MessageModel> messagesForUpdate);

        public abstract Task<WebServiceResultModel> UpdateNotificationIdAsync(string notificationId);

        public abstract WebServiceResultDataModel<SettingsModel> UpdateSettings();

        /// <summary>
        /// toDutyStatus turns the current entry into the status text that is sent. The entry and
        /// the rule result may be null.
        /// </summary>
        public abstract Task<bool> UpdateDepotWithLogbookRunningStatus(Func<ILogbookEntry, string> toDutyStatus, long driverId, RuleStateUpdatedMessage executorResult, LogbookEntry currentDutyStatus);
    }
}
