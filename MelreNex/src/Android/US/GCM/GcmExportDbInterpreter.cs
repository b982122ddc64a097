/*
 * Forwards a pushed export request to a service inside this app. Only when the message holds all
 * three keys, "action", "exportEmailTo" and "exportPassword", are their values copied as extras
 * onto an intent with action "GARROTODriver.ExportDB", which is then started. If any key is
 * missing, nothing happens.
 */
using System;
using Android.OS;
using Android.Content;

namespace MelreNex.Android.US.GCM
{
    public class GcmExportDbInterpreter : IGcmMessageInterpreter
    {

        private readonly Context _context;

        public GcmExportDbInterpreter(Context context)
        {
            _context = context;
        }

        #region Implementation of IGcmMessageInterpreter
        public void Interpret(Bundle data)
        {
            if (ShouldExportDb(data))
            {
                SendDatabase(data);
            }
        }
        #endregion

        private bool ShouldExportDb(Bundle data)
        {
            // Only key presence is checked. A null or empty value passes through to the service
            // unchanged.
            return data.ContainsKey("action") && data.ContainsKey("exportEmailTo") && data.ContainsKey("exportPassword");
        }

        private void SendDatabase(Bundle data)
        {
            String sendOutEmail = data.GetString("exportEmailTo");
            String exportPassword = data.GetString("exportPassword");
            String action = data.GetString("action");

            var serviceIntent = new Intent("GARROTODriver.ExportDB");
            // Binding the intent to the app's own package makes it explicit, so only this app's
            // service can receive it.
            serviceIntent.SetPackage(_context.PackageName);
            serviceIntent.PutExtra("exportEmailTo", sendOutEmail);
            serviceIntent.PutExtra("exportPassword", exportPassword);
            serviceIntent.PutExtra("action", action);

            _context.StartService(serviceIntent);

        }

    }
}
