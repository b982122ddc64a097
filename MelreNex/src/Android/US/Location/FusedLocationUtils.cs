/*
 * Decides whether to ask the user to update Google Play services, and records the answer.
 * ShowGmsUpdateDialogIfNeeded shows a three-button dialog only when the availability check fails
 * and the stored opt-out flag is unset. Each button publishes the user's choice as a Segment track
 * event over the messenger. OK opens the Play services listing through a market URI, and the
 * do-not-remind button stores the flag that suppresses later dialogs.
 */
using Android.App;
using Android.Gms.Common;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using Android.Preferences;
using MelreNex.US.Segment;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Segment.Model;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Location
{
    public static class FusedLocationUtils
    {
        public static bool CheckForGooglePlayServices()
        {
            // Success and ServiceMissing both return true, so no dialog appears for either; any
            // other status, such as an outdated version, returns false.
            switch (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.Context))
            {
                case ConnectionResult.Success:
                    return true;
                case ConnectionResult.ServiceMissing:
                    return true;
                default:
                    return false;
            }
        }

        public static void SendButtonChoiceToSegment(string status)
        {
            var message = new SegmentTrackMessage(Application.Context, true)
            {
                EventName = SegmentEvent.IsGmsUpdateRequiredDialog,
                Props = new Properties { { "userPressed", status } }
            };
            Mvx.Resolve<IMvxMessenger>().Publish(message);
        }

        private static bool IsDoNotShowGmsUpdateRequiredDialog(Context context)
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(context);
            // The key is shared with the setter below and defaults to false, so the dialog keeps
            // appearing until the user opts out.
            return preferences.GetBoolean("isGmsUpdateRequired", false);
        }
        public static void UpdateIsDoNotShowGmsUpdateRequiredDialog(Context context, bool isDoNotShowGmsUpdateRequiredDialog)
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            preferences.PutBoolean("isGmsUpdateRequired", isDoNotShowGmsUpdateRequiredDialog);
            preferences.Apply();
        }

        public static void ShowGmsUpdateDialogIfNeeded(Activity activity)
        {
            // Without an activity there is nothing to attach the dialog to.
            if (activity == null) return;

            var gmsAvailable = FusedLocationUtils.CheckForGooglePlayServices();
            var isDoNotShowGmsUpdateRequiredDialog = FusedLocationUtils.IsDoNotShowGmsUpdateRequiredDialog(activity.ApplicationContext);

            if (gmsAvailable || isDoNotShowGmsUpdateRequiredDialog) return;

            Resources resources = activity.Resources;

            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            // The title takes the resource id directly, while the other texts are resolved through
            // Resources first.
            builder.SetTitle(Resource.String.gms_update_required_title);
            builder.SetMessage(resources.GetString(Resource.String.gms_update_required_message));
            builder.SetPositiveButton(resources.GetString(Resource.String.gms_update_required_ok), HandlerOkButton);
            builder.SetNegativeButton(resources.GetString(Resource.String.gms_update_required_cancel), HandlerCancelButton);
            builder.SetNeutralButton(resources.GetString(Resource.String.gms_update_required_do_not_show), HandlerDoNotRemindButton);
            builder.Create().Show();
        }

        private static void HandlerOkButton(object sender, DialogClickEventArgs e)
        {
            FusedLocationUtils.SendButtonChoiceToSegment("OK");

            // The sender is the dialog itself, and its Context is used to launch the store viewer
            // intent.
            var alert = (AlertDialog)sender;

            var marketAppURI = Uri.Parse("market://details?id=com.google.android.gms");
            var goToMarketAppIntent = new Intent(Intent.ActionView, marketAppURI);

            alert.Context.StartActivity(goToMarketAppIntent);
        }

        private static void HandlerCancelButton(object sender, DialogClickEventArgs e)
        {
            // Only the choice is recorded; no preference is written, so the dialog can appear
            // again on the next check.
            FusedLocationUtils.SendButtonChoiceToSegment("Remind Me Later");
        }

        private static void HandlerDoNotRemindButton(object sender, DialogClickEventArgs e)
        {
            FusedLocationUtils.SendButtonChoiceToSegment("Do Not Remind");

            var alert = (AlertDialog)sender;

            // Persists the opt-out so later calls to ShowGmsUpdateDialogIfNeeded return before
            // building a dialog.
            UpdateIsDoNotShowGmsUpdateRequiredDialog(alert.Context, true);
        }
    }
}
