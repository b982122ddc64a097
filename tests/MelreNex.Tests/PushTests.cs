using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using MelreNex.Android.US.Location;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Repository;
using MelreNex.US.Association;
using MelreNex.US.Time;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MelreNex.Tests
{
    /// <summary>
    /// Push messages, the push token's registration, background location and analytics, as the
    /// phone hands them to the app's services.
    /// </summary>
    public class PushTests
    {
        /// <summary>
        /// Answers activation, driver 7 and device settings by path. Any other path gets 200 with
        /// an empty JSON object, so calls the tests don't check still succeed.
        /// </summary>
        private static LocalServer Depot() => new LocalServer
        {
            Answer = path => path == "device/activate" ? (201, "{\"orgName\":\"Acme Freight\",\"passphrase\":\"blue-truck\",\"modules\":[\"LOGBOOK\"]}")
                : path == "drivers/7" ? (200, "{\"driver\":{\"depotId\":7,\"firstName\":\"Annabel\",\"lastName\":\"Lee\"}}")
                : path == "device/settings" ? (200, "{\"quickMessages\":[{\"text\":\"Loaded\"}],\"organisationAddress\":\"12 Depot Road\"}")
                : (200, "{}")
        }.Start();

        [Fact]
        public void AnUnsubscribePushClearsADemoDriversAppBackToTheSignUpOptionsOutOfDemoModeSoItPairsWithTheFleet()
        {
            using (var depot = Depot())
            {
                // The push clears the demo driver's data. The script then pairs with
                // fleet-token-1, which this depot accepts on device/activate with 201.
                var output = Phone.Run(Phone.DemoDriverDataFolder(), depot.Url, "push unsubscribe=true", "screen", "tap positive", "wait 1",
                    "tap authenticate", "type AuthTokenEditText fleet-token-1", "tap SetupNextButton", "tap AgreeButton", "wait 1", "screen");

                // Piece 0 is the output before the first screen command. So screens[1] is the
                // state right after the push, and screens[2] is the state after pairing.
                var screens = output.Split("> screen");
                Assert.Contains("activity DriverSignUpOptionsView", screens[1]);
                Assert.Contains("ConnectionStatusTextView TextView \"ONLINE\"", screens[2]);
                Assert.Contains(depot.Requests, r => r.Path == "device/activate");
            }
        }

        [Fact]
        public void AnExportPushSendsTheDatabaseEncryptedWithThePasswordToTheServer()
        {
            using (var depot = Depot())
            {
                Phone.Run(InspectionTests.PairedDataFolder(depot), depot.Url, "push action=export exportEmailTo=ops@fleet.example exportPassword=s3cret", "wait 1");

                var export = JObject.Parse(depot.Requests.Single(r => r.Path == "device/export").Body);
                Assert.Equal("ops@fleet.example", (string)export["recipientEmail"]);
                // The payload is laid out as salt (bytes 0-15), then IV (bytes 16-31), then
                // ciphertext. The key is PBKDF2-SHA256 of the password over that salt, 10000
                // rounds and 32 bytes, for AES-256 in CBC mode.
                var sent = Convert.FromBase64String((string)export["database"]);
                using (var aes = Aes.Create())
                {
                    aes.Key = Rfc2898DeriveBytes.Pbkdf2("s3cret", sent.Take(16).ToArray(), 10000, HashAlgorithmName.SHA256, 32);
                    var database = aes.DecryptCbc(sent.Skip(32).ToArray(), sent.Skip(16).Take(16).ToArray());
                    // The decrypted bytes begin with the SQLite file header only if the key
                    // derivation, the IV position and the ciphertext offset all match the layout
                    // above.
                    Assert.StartsWith("SQLite format 3", Encoding.ASCII.GetString(database));
                }
            }
        }

        [Fact]
        public void ADriverUpdatePushStoresTheDriverAsTheServerGivesIt()
        {
            using (var depot = Depot())
            {
                var folder = InspectionTests.PairedDataFolder(depot);

                Phone.Run(folder, depot.Url, "push updatedDriver=7", "wait 1");

                // Reads the database file straight from the data folder after the run, so the
                // check sees what was written to disk.
                Assert.Equal("Annabel", new DatabaseManager(Path.Combine(folder, DatabaseManager.DatabaseFileName)).GetDriverByDepotId(7).FirstName);
            }
        }

        [Fact]
        public void ANewAppSendsItsPushTokenToTheServerAndKeepsTheDeviceSettings()
        {
            using (var depot = Depot())
            {
                Phone.Run(InspectionTests.PairedDataFolder(depot), depot.Url, "wait 1");

                // The registration id must be exactly 32 lowercase hex characters in the body of
                // the PUT to device/notification.
                Assert.Matches("\"registrationId\":\"[0-9a-f]{32}\"", depot.Requests.First(r => r.Method == "PUT" && r.Path == "device/notification").Body);
                // Both values come only from the depot's device/settings answer, so they show that
                // the answer was stored.
                Assert.Equal("Loaded", Mvx.Resolve<ISettingsManager>().GetAllQuickMessages().Single().Text);
                Assert.Equal("12 Depot Road", Mvx.Resolve<IAssociationManager>().GetActiveAssociation().OrganisationAddress);
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("outdated")]
        public void TheBackgroundLocationServicePublishesEachFix(string playServices)
        {
            // The service ages each fix through DateUtil, which keeps the first time manager that
            // it resolves: that must be the tests' own.
            TestApp.Reset();
            TestApp.UseTimeManager();
            DateUtil.GetMillisecondsSinceEpochFromNow();
            // The theory runs once with no value and once with outdated, so a fix must be
            // published whichever way the Play Services check goes.
            AppContext.SetData("MelreNex.PlayServices", playServices);
            GpsReceivedUpdateMessage received = null;
            try
            {
                Phone.Run(null, null, () =>
                {
                    // A strong reference keeps the lambda subscription alive; MvvmCross holds
                    // subscriptions weakly unless told otherwise.
                    Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<GpsReceivedUpdateMessage>(m => received = m, MvxReference.Strong);
                    Application.Context.StartService(new Intent(Application.Context, typeof(BackgroundLocationService)));
                }, "wait 0.5", "gps 41.25 -95.93");
            }
            finally
            {
                // Cleared even when the run throws, so later tests don't inherit the setting.
                AppContext.SetData("MelreNex.PlayServices", null);
            }

            Assert.Equal((41.25, -95.93), (received.Location.Latitude, received.Location.Longitude));
        }

        [Fact]
        public void TheDriversAnswerToThePlayServicesUpdateDialogReachesSegment()
        {
            var folder = Path.Combine(Path.GetTempPath(), "melrenex-tests", Guid.NewGuid().ToString("N"));
            AppContext.SetData("MelreNex.PlayServices", "outdated");
            try
            {
                // Tapping negative on the update dialog is the answer that the log records as
                // Remind Me Later.
                Phone.Run(folder, null, () => FusedLocationUtils.ShowGmsUpdateDialogIfNeeded(AndroidDevice.CurrentActivity), "wait 0.5", "tap negative");
            }
            finally
            {
                AppContext.SetData("MelreNex.PlayServices", null);
            }

            Assert.Contains("Segment.Track 0 GMS Version Prompt Result userPressed=Remind Me Later", File.ReadAllText(Path.Combine(folder, "standins.log")));
        }
    }
}
