/*
 * Fills a dialog-themed screen with the device ID, the active association's friendly name and
 * vehicle registration, and the running assembly's version. Each value is formatted into its own
 * label string resource. The key store passphrase appears only when the current logging level is
 * Verbose; otherwise its view is removed from the layout. All of this happens once, in OnCreate.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Core.US;
using MelreNex.Core.US.Managers;
using MelreNex.US.Association;
using MelreNex.US.KeyStore;
using MelreNex.US.Logging;
using MvvmCross.Platform;
using System;
using System.Reflection;

namespace MelreNex.Android.US.Activities
{
    [Activity(Label = "DEVICE INFORMATION", Theme = "@style/eroaddialog")]
    public class DeviceInformationScreenActivity : AbstractActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Logger.LogMessage("Starting GARROTO Driver Device Information Activity - OnCreate.", LogLevel.Information, "GARROTODriver.DeviceInformationActivity");

            var tvDeviceId = FindViewById<TextView>(Resource.Id.TextViewDeviceInformationDeviceId);
            tvDeviceId.Text = String.Format(GetString(Resource.String.Modal_DeviceInformation_DeviceIDLabel), DeviceManager.DeviceID);

            var assocMan = Mvx.Resolve<IAssociationManager>();
            // The association is dereferenced below without a null check, so this screen expects
            // an active association to exist when it opens.
            var association = assocMan.GetActiveAssociation();

            var tvFriendlyName = FindViewById<TextView>(Resource.Id.TextViewDeviceInformationFriendlyName);
            tvFriendlyName.Text = String.Format(GetString(Resource.String.Modal_DeviceInformation_FriendlyNameLabel),
                association.FriendlyName);

            var tvDeviceRego = FindViewById<TextView>(Resource.Id.TextViewDeviceInformationDeviceRego);
            tvDeviceRego.Text = String.Format(GetString(Resource.String.Modal_DeviceInformation_DeviceRegoLabel),
                association.VehicleRegistration);

            var tvPassphrase = FindViewById<TextView>(Resource.Id.TextViewDeviceInformationPassphrase);
            if (CoreConstants.CurrentLoggingLevel == LogLevel.Verbose)
            {
                var keyStore = Mvx.Resolve<IKeyStoreManager>();
                // String.Empty is passed as the fallback value for the key store lookup.
                var passPhrase = keyStore.GetValue("com.garroto.driver.passphrase", String.Empty);

                tvPassphrase.Text = String.Format(GetString(Resource.String.Modal_DeviceInformation_PassphraseLabel), passPhrase);
                tvPassphrase.Visibility = ViewStates.Visible;
            }
            else
            {
                // Gone rather than Invisible, so the hidden row takes up no space in the dialog.
                tvPassphrase.Visibility = ViewStates.Gone;
            }

            var tvAppVersion = FindViewById<TextView>(Resource.Id.TextViewDeviceInformationAppVersion);
            // This is the version of the executing assembly, the one that contains this activity.
            tvAppVersion.Text = String.Format(GetString(Resource.String.Modal_DeviceInformation_AppVersionLabel),
                Assembly.GetExecutingAssembly().GetName().Version);
        }

        protected override int LayoutResource
        {
            // The layout id is supplied to the base class through this override.
            get { return Resource.Layout.DeviceInfomationScreenActivity; }
        }
    }
}
