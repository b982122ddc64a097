/*
 * Handles a pushed message that asks the device to drop its association. The message counts if
 * either the "unsubscribed" or the "unsubscribe" key holds the string "true". It is then logged
 * and the activity's static ClearAppData runs with the context given at construction. Messages
 * without such a flag are ignored.
 */
using Android.OS;
using Android.Content;
using MvvmCross.Platform;
using MelreNex.Android.US.Activities;
using MelreNex.US.Logging;

namespace MelreNex.Android.US.GCM
{
    public class GcmClearAppDataInterpreter : IGcmMessageInterpreter
    {
        private readonly ILogger _logger;
        private readonly Context _context;

        public GcmClearAppDataInterpreter(Context context, ILogger logger)
        {
            _context = context;
            _logger = logger;
        }

        #region Implementation of IGcmMessageInterpreter
        public void Interpret(Bundle data)
        {
            if (!ShouldClearAppData(data))
                return;

            _logger.LogMessage("GCM Request to remove association!", LogLevel.Info, GetType().Name);

            // Remove stored data before navigating to the sign in screen
            RemoveAssociationScreenActivity.ClearAppData(_context);
        }
        #endregion

        private bool ShouldClearAppData(Bundle data)
        {
            var unsubscribed = false;
            var unsubscribe = false;
           
            // The comparison is exact and case-sensitive, so "True" or "1" does not trigger a
            // clear.
            if (data.ContainsKey("unsubscribed") &&
                data.GetString("unsubscribed") == "true")
            {
                unsubscribed = true;
            }

            if (data.ContainsKey("unsubscribe") &&
                data.GetString("unsubscribe") == "true")
            {
                unsubscribe = true;
            }

            // Either flag alone is enough.
            return unsubscribe || unsubscribed;
        }
    }
}
