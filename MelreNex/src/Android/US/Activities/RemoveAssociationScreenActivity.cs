/*
 * Removes the device's association or clears app data, then shows a progress dialog. The static
 * ClearAppData and RemoveAssociation methods cancel notifications, delete the passphrase from the
 * key store and start this activity as a new task. Each passes a boolean extra keyed by the
 * Unauthorised status name. OnCreate reads that extra: true runs RemoveAssociationAsync, false
 * runs ClearAppDataAsync, and either way Main's state is then reset.
 */
using MelreNex.Android.US.Dialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MelreNex.US.Association;
using MelreNex.US.Http;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Activities
{
	[Activity(Label="Remove Association", Theme = "@style/Theme.AppCompat.Light.Dialog", NoHistory = true, LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask)]
	public class RemoveAssociationScreenActivity : AbstractNoContentActivity
    {
        /// <summary>
        /// OnCreate is async void, so it returns to Android at the first await and the remaining
        /// steps run later.
        /// </summary>
        protected override async void OnCreate(Bundle onSavedInstance)
        {
            base.OnCreate(onSavedInstance);

            Logger.LogMessage("Starting GARROTO Driver Removing Association Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.RemoveAssociationScreenActivity");

            RequestWindowFeature(WindowFeatures.NoTitle);

            var assocMan = Mvx.Resolve<IAssociationManager>();

            // A missing extras bundle takes the clear-app-data path.
            if (Intent.Extras != null &&
                Intent.Extras.GetBoolean(WebServiceResultStatus.Unauthorised.ToString()))
            {
                await assocMan.RemoveAssociationAsync();
            }
            else
            {
                await assocMan.ClearAppDataAsync();
            }

            Main.Current.ResetState();

            // The awaits above give the activity time to finish or be destroyed, so the fragment
            // transaction is skipped in that case.
            if (IsFinishing || IsDestroyed)
            {
                return;
            }

            var removeAssociation = new RemoveAssociationDialog();
			// Committing with state loss allowed lets the dialog be added even if instance state
			// was saved during the awaits.
			SupportFragmentManager.BeginTransaction().Add(removeAssociation, "removingAssociationProgressDialog").CommitAllowingStateLoss();
        }

        public static void ClearAppData(Context context)
        {
            Main.CancelAllNotifications(context);
            ClearKeyStore();
            StartActivityRemoveAssociation(context, false);
        }

        private static void ClearKeyStore()
        {
            var keyStore = Mvx.Resolve<MelreNex.US.KeyStore.IKeyStoreManager>();
            keyStore.DeleteKey("com.garroto.driver.passphrase");
        }

        private static void StartActivityRemoveAssociation(Context context, bool isUnauthorized)
        {
            var intent = new Intent(context, typeof(RemoveAssociationScreenActivity));
            // NewTask is needed because the caller's context may not be an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra(WebServiceResultStatus.Unauthorised.ToString(), isUnauthorized);
            context.StartActivity(intent);
        }


        public static void RemoveAssociation(Context context)
        {
            Main.CancelAllNotifications(context);
            ClearKeyStore();
            StartActivityRemoveAssociation(context, true);
        }
    }
}
