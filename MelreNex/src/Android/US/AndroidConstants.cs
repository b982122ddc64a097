/*
 * Constants shared across the Android app: GCM intent actions, extras and preference keys, tags
 * for dialog fragments, and action and extra names for the app's own service intents. They are
 * const, so C# copies each value into every assembly that uses it when that assembly is built, and
 * a changed value only reaches users that are rebuilt. Actions, extras and keys link the sender
 * and the receiver only through their exact text, so renaming a value breaks any side that still
 * uses the old one.
 */
using System;

namespace MelreNex.Android.US
{
	public static class AndroidConstants
	{
		/// <summary>
		/// Unlike the intent actions below, this key has no dotted prefix, and whatever sets it and
		/// reads it must use exactly this text.
		/// </summary>
		public const string GcmUpdateDriver = "updatedDriver";

		/// <summary>
		/// Our app's package name.
		/// </summary>
		public const string PackageName = "com.garroto.driverna";

		/// <summary>
		/// ECM sync service name.
		/// </summary>
		public const string ServiceName = "com.garroto.syncservice";

		/// <summary>
		/// Maximum backoff time.
		/// </summary>
		public const int MaxBackoffPeriod = 3600000;

		/// <summary>
		/// Screen type phone.
		/// </summary>
		public const string ScreenTypePhone = "phone";

		/// <summary>
		/// Screen type tablet.
		/// </summary>
		public const string ScreenTypeTablet = "tablet";

		/// <summary>
		/// In Android's naming convention a leading dot marks a class name relative to the app's
		/// package, so this is not a full class name on its own.
		/// </summary>
		public const string DefaultIntentServiceClassName = ".GCMIntentService";
		/// <summary>
		/// These are package, preference and permission names defined by the GCM client, not values
		/// the app chooses.
		/// </summary>
		public const string GSFPackage = "com.google.android.gsf";
		public const string GCMPreferences = "com.google.android.gcm";
		public const string PermissionGCMIntents = "com.google.android.c2dm.permission.SEND";

		/// <summary>
		/// GCM client protocol actions: RECEIVE delivers messages, the app sends REGISTER or
		/// UNREGISTER, and REGISTRATION brings back the outcome.
		/// </summary>
		public const string IntentGcmReceive = "com.google.android.c2dm.intent.RECEIVE";
		public const string IntentToGCMRegistration = "com.google.android.c2dm.intent.REGISTER";
		public const string IntentGcmInstanceId = "com.google.android.gms.iid.InstanceID";
		public const string IntentToGCMUnregistration = "com.google.android.c2dm.intent.UNREGISTER";
		public const string IntentFromGCMRegistrationCallback = "com.google.android.c2dm.intent.REGISTRATION";

		/// <summary>
		/// Asks the application service to resend the notification(s). It has a <see cref="ExtraToken"/> 
		/// extra with the value of the "registration_id" issued by GCM."
		/// </summary>
		public const string IntentFromGCMLibraryRetry = "com.google.android.gcm.intent.RETRY";

		/// <summary>
		/// app and sender are the extras a GCM REGISTER intent carries, and the three Property keys
		/// name stored registration details.
		/// </summary>
		public const string ExtraApplicationPendingIntent = "app";
		public const string ExtraSender = "sender";
		public const string PropertyRegistrationId = "regId";
		public const string PropertyApplicationVersion = "appVersion";
		public const string PropertyOnServer = "onServer";

		/// <summary>Preferences key for backoff.</summary>
		public const string GCMBackOffms = "GCM_backoff_ms";

		/// <summary>Default back-off time (3 seconds).</summary>
		public const int DefaultBackOffms = 3000;

		/// <summary>
		/// Android uses wake lock tags only as labels, for example in power diagnostics, so this
		/// text does not change behaviour.
		/// </summary>
		public const string WakelockKey = "GCM_LIB";

		/// <summary>
		/// A registration reply carries registration_id, error or unregistered, and GCM sets
		/// message_type to deleted_messages, with a total_deleted count, when it drops queued
		/// messages.
		/// </summary>
		public const string ExtraToken = "token";
		public const string ExtraSpecialMessage = "message_type";
		public const string ValueDeletedMessages = "deleted_messages";
		public const string ExtraTotalDeleted = "total_deleted";
		public const string ExtraUnregistered = "unregistered";
		public const string ExtraError = "error";
		public const string ExtraRegistrationID = "registration_id";
		public const string ErrorServiceNotAvailable = "SERVICE_NOT_AVAILABLE";
		public const string ExtraUnsubscribed = "unsubscribed";
		public const string ExtraUnsubscribe = "unsubscribe";
		public const string ExtraGcmSendTimestamp = "_sendTimestamp";
		public const string GCMIntentExportDBEmailTo = "exportEmailTo";
		public const string GCMIntentExportDBPassword = "exportPassword";
		public const string GCMIntentAction = "action";

		// Tags for dialog fragments
		public const string InvalidAssociationAlertDialogTag = "invalidAssociationAlertDialog";
		/// <summary>
		/// Android's fragment manager can find or dismiss a shown dialog by its tag, so two dialogs
		/// given the same tag could not be told apart.
		/// </summary>
		public const string LockedAppAlertDialogTag = "lockedAppAlertDialog";
		public const string UpdateAlertDialogTag = "updateAlertDialog";
		public const string NotOnlineAlertDialogTag = "notOnlineAlertDialog";
		public const string NotOnlineExitAlertDialogTag = "notOnlineExitAlertDialog";
		public const string WebServiceRequestErrorAlertDialogTag = "webServiceRequestErrorAlertDialog";
		public const string AssociationProgressDialogTag = "associationProgressDialog";
		public const string WaitProgressDialogTag = "waitProgressDialog";
		public const string RemovingAssociationDialogTag = "removingAssociationProgressDialog";
		public const string ForceLogoutDialogTag = "forceLogoutProgressDialog";
		public const string LockedOutRemainingMinsTextTag = "lockedOutRemainingMinsText";
		public const string FailedAssociationErrorMessage = "failedAssociatonErrorMessage";

		// Logbook
		public const string LogbookTimeoutAlertDialogTag = "logbookTimeoutAlertDialog";
		public const string LogbookManualEntriesPreviousWorkConfirmDialogTag = "manualEntriesConfirmDialog";

		// Messaging
		public const int NotificationID = 1;

		// Service Intents
		public const string ExportDBServiceIntent = "GARROTODriver.ExportDB";
		/// <summary>
		/// Each action must equal the exact text the handling code checks for, or the request is
		/// not recognised.
		/// </summary>
		public const string PurgeCompletedPeriodServiceIntent = "GARROTODriver.PurgeCompletedPeriod";
		public const string GetAllRemoteMessagesServiceIntent = "GARROTODriver.GetAllRemoteMessages";
		public const string SendAllMessagesServiceIntent = "GARROTODriver.SendAllMessages";
		public const string GetUnreceivedMessagesServiceIntent = "GARROTODriver.GetUnreceivedMessages";
		public const string UpdateNotificationIDServiceIntent = "GARROTODriver.UpdateNotificationID";
		public const string UpdateMessageStatusServiceIntent = "GARROTODriver.UpdateMessageStatus";
		public const string UpdateSettingsServiceIntent = "GARROTODriver.UpdateSettings";
		public const string CheckForUpdatesServiceIntent = "GARROTODriver.CheckForUpdates";
		public const string SendErrorsServiceIntent = "GARROTODriver.SendErrorsToServer";

		/// <summary>
		/// Logbook sync in one direction, the other, or both.
		/// </summary>
		public const string LogbookSyncPull = "GARROTODriver.LogbookSyncPull";
		public const string LogbookSyncPush = "GARROTODriver.LogbookSyncPush";
		public const string LogbookSyncPullPush = "GARROTODriver.LogbookSyncPullPush";
		public const string LocalBroadcastNewMessageReceived = "GARROTODriver.NewMessageReceived";
		public const string GetCurrentLocationServiceIntent = "GARROTODriver.GetCurrentLocation";

		//Reply Intent Extra tags, used to get the orignal message sent
		public const string ReplyToMessageOriginalIDExtraTag = "GARROTODriver.ReplyToMessageOriginalID";
		/// <summary>
		/// Extras for the original sender in a reply, and for the message id and new status in a
		/// status update.
		/// </summary>
		public const string ReplyToMessageOriginalFromExtraTag = "GARROTODriver.ReplyToMessageOriginalFrom";
		public const string MessageStatusUpdateID = "GARROTODriver.MessageStatusUpdateID";
		public const string MessageStatusUpdateString = "GARROTODriver.MessageStatusUpdateString";

		/// <summary>
		/// The Obsolete attribute makes each use raise a warning that points callers to
		/// KeyStoreManager.
		/// </summary>
		[Obsolete("Use KeyStoreManager to get/set the passphrase instead.")]
		public const string PassphraseStoreKey = "GARROTODriver.PassphraseStoreKey";

		/// <summary>
		/// Extras describing an offered app update: a mandatory flag, a deadline and a silent flag.
		/// </summary>
		public const string IsAppUpdateMandatoryExtra = "GARROTODriver.AppUpdateMandatory";
		public const string AppUpdateDeadlineExtra = "GARROTODriver.AppUpdateDeadline";
		public const string AppUpdateIsSilentExtra = "GARROTODriver.AppUpdateIsSilent";

		public const string ResetBackoffExtraTag = "GARROTODriver.ResetBackoff";

		//Preference Tags
		public const string RunningServicesCountStoreKey = "GARROTODriver.RunningServicesCount";
	}
}
