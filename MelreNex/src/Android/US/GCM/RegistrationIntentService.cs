/*
 * An intent service that gets a GCM registration token for SenderID and passes it on to
 * SettingsSyncService as an UpdateNotificationID action with its backoff reset. OnHandleIntent
 * runs on the service's worker thread, and the static lock lets only one token request run at a
 * time across all instances. A failure is logged with the elapsed time and then dropped.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Gms.Gcm;
using Android.Gms.Gcm.Iid;

using Android.Support.V4.App;
using Android.Support.V7.App;
using MelreNex.US.Logging;
using MvvmCross.Platform;
using Android.OS;

using AlertDialog = Android.App.AlertDialog;
using Build = Android.OS.Build;
using MelreNex.Android.US.Services;
using MelreNex.Core.US.Managers;

namespace MelreNex.Android.US.GCM
{
    [Service(Exported = false)]
    public class RegistrationIntentService : IntentService
    {
        private readonly ILogger _logger;
        private const string TAG = "RegistrationIntentService";
        public const string SenderID = "YOUR_GCM_SENDER_ID";
        /// <summary>
        /// Static, so the lock is shared by every instance of the service.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// Set in the constructor; the elapsed time from it is logged in "g" format only when
        /// getting the token fails.
        /// </summary>
        private DateTime _timeStarted;

        public RegistrationIntentService() : base("RegistrationIntentService") {
            _timeStarted = DateTime.Now;
            _logger = Mvx.Resolve<ILogger>();
        }

        protected override void OnHandleIntent (Intent intent) {
            try {
                lock (locker) {
                    InstanceID instanceID = InstanceID.GetInstance (this);
                    string token = instanceID.GetToken (SenderID,
                        GoogleCloudMessaging.InstanceIdScope);

                    _logger.LogMessage ("GCM Registration Token received.", LogLevel.Debug, TAG);
                    this.SyncSettingsToDepot (token);
                }
            }
            catch (Exception ex)
            {
                _logger.LogMessage ("Time taken " + (DateTime.Now - _timeStarted).ToString("g"), LogLevel.Error, TAG);
                
                _logger.LogMessage ("Failed to get a registration token: " + ex, LogLevel.Error, TAG);
                return;
            }
        }

        private void SyncSettingsToDepot(string token)
        {
            var syncService = new Intent(this, typeof(SettingsSyncService));
            // When the token is null or empty, the ID from DeviceManager.GetNotificationID is sent
            // in its place.
            syncService.PutExtra("registration_id", string.IsNullOrEmpty(token) ? DeviceManager.GetNotificationID() : token);
            syncService.PutExtra("GARROTODriver.ResetBackoff", true);
            syncService.PutExtra("action", "GARROTODriver.UpdateNotificationID");

            // We need to run this on the main thread, as the PowManager has problems acquiring a wakelock if not.
            var handler = new Handler(Looper.MainLooper);
            handler.Post(() => StartService(syncService));
        }
    }
}
