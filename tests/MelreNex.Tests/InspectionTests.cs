/*
 * Runs the inspection screens through Phone.Run against a LocalServer that answers activation,
 * vehicle lookups and inspections. Each test first builds a paired data folder in the test
 * process, with the server's organisation and the driver Ann stored. It then starts a fresh app on
 * that folder and, when asked, logs Ann in on the app's main thread. Scripted taps, typing, GPS
 * fixes and screen dumps follow, and the checks read the host's text output and the requests the
 * server recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Driver;
using MelreNex.US.Time;
using MvvmCross.Platform;
using Xunit;

namespace MelreNex.Tests
{
    /// <summary>
    /// The vehicle inspection screens, run from the landing page of a paired device by a logged-in
    /// fleet driver.
    /// </summary>
    public class InspectionTests
    {
        /// <summary>
        /// The orgId here comes back in later requests, as in the vehicle lookup's orgId=ORG1.
        /// </summary>
        private const string Activation = "{\"orgId\":\"ORG1\",\"orgName\":\"Acme Freight\",\"passphrase\":\"blue-truck\",\"modules\":[\"LOGBOOK\"]}";

        /// <summary>
        /// The fleet's server: it pairs the device, knows one vehicle (160934.4 km on its
        /// odometer, 100000 miles) and takes inspections.
        /// </summary>
        private static LocalServer FleetServer()
        {
            // Activation gets 201 with the pairing data; any path starting with "vehicles" gets
            // the one vehicle, and every other path gets an empty object. 160934.4 km divided by
            // 1.609344 gives 100000 mi, the figure the screens show.
            return new LocalServer
            {
                Answer = path => path == "device/activate" ? (201, Activation)
                    : path.StartsWith("vehicles") ? (200, "[{\"depotId\":42,\"registration\":\"TRK1\",\"lastOdoReading\":160934.4}]")
                    : (200, "{}")
            }.Start();
        }

        /// <summary>
        /// A data folder as pairing leaves it, with the fleet's driver Ann stored.
        /// </summary>
        internal static string PairedDataFolder(LocalServer server)
        {
            // All of this runs in the test process before any Phone.Run, and it leaves its state
            // in TestApp.DataFolder.
            SignUpTests.StartAppWithServer(server);
            // DateUtil keeps the first time manager that it resolves: this one, on US Central time,
            // rather than the started app's, which the GPS fix would resolve first.
            DateTime.UtcNow.GetNextStartOfDayUtc();
            WebServiceTests.Associate("fleet-key", out _);
            // Ann is saved under depot id 7, the id that LogInAnn and the saved-login test look
            // up.
            Mvx.Resolve<IDriverManager>().SaveDriver(new DriverModel { DepotId = 7, FirstName = "Ann", LastName = "Lee" });
            return TestApp.DataFolder;
        }

        private static void LogInAnn()
        {
            var driverManager = Mvx.Resolve<IDriverManager>();
            // Runs on the app's main thread right after the start, so the commands begin with Ann
            // already logged in.
            driverManager.CurrentDriver = driverManager.GetDriverByDepotId(7);
        }

        [Fact]
        public void ChoosingTheFleetsVehicleFillsTheOdometerFromItsLastReadingInMiles()
        {
            using (var server = FleetServer())
            {
                var output = Phone.Run(PairedDataFolder(server), server.Url, LogInAnn,
                    "tap btn_landing_vehicleinspection", "tap inspection_vehicle_rego_autocomplete 0", "wait 1", "screen");

                Assert.Contains("suggests \"TRK1\"", output);
                Assert.Contains("inspection_vehicle_odo_text EditText \"100000\"", output);
                // The lookup carries the paired organisation and the chosen vehicle's depotId, 42.
                Assert.Contains(server.Requests, r => r.Path == "vehicles?orgId=ORG1&vehicleId=42");
            }
        }

        [Fact]
        public void AnInspectionWithAFailedItemIsSentAndShownAsTheLastOne()
        {
            using (var server = FleetServer())
            {
                var output = Phone.Run(PairedDataFolder(server), server.Url, LogInAnn,
                    "tap btn_landing_vehicleinspection", "tap new_inspection", "screen",
                    "type inspection_vehicle_rego_autocomplete TRK1", "type inspection_vehicle_odo_text 100123", "gps 44.97775 -93.26501",
                    "tap new_inspection", "tap InspectionItemList 4", "tap item 1", "tap InspectionSubmitButton", "wait 1", "screen");

                // The first tap on new_inspection, before any field is filled, produces these
                // validation errors, which the first screen dump captures.
                Assert.Contains("error \" Enter the vehicle's registration \"", output);
                Assert.Contains("LogbookLocationText EditText \"\" error \" Enter the location \"", output);
                // Only the text after the last screen dump is checked, so errors shown earlier
                // cannot satisfy these asserts.
                var lastScreen = output.Substring(output.LastIndexOf("> screen"));
                Assert.Contains("overall_status Button \"Fail\"", lastScreen);
                Assert.Contains("vehicle_text TextView \"Vehicle: TRK1\"", lastScreen);
                Assert.Contains("driver_text TextView \"Driver: Ann Lee\"", lastScreen);
                Assert.Contains("failed_text TextView \"1\"", lastScreen);
                Assert.Contains("na_text TextView \"9\"", lastScreen);
                var sent = server.Requests.Single(r => r.Path == "inspections").Body;
                Assert.Contains("\"OverallResult\":\"FAIL\"", sent);
                // The location is sent as "latitude, longitude" from the gps command.
                Assert.Contains("\"Location\":\"44.97775, -93.26501\"", sent);
            }
        }
        [Fact]
        public void ChangingVehicleFromTheInspectionMenuMakesItTheCurrentVehicle()
        {
            using (var server = FleetServer())
            {
                var output = Phone.Run(PairedDataFolder(server), server.Url, LogInAnn,
                    "tap btn_landing_vehicleinspection", "menu nav_change_vehicle", "tap LogbookNewVehicleAutoComplete 0", "wait 1",
                    "gps 44.97775 -93.26501", "tap LogbookSubmitButton", "wait 1", "menu nav_change_vehicle", "screen");

                var lastScreen = output.Substring(output.LastIndexOf("> screen"));
                Assert.Contains("activity ChangeVehicleScreenActivity", lastScreen);
                Assert.Contains("LogbookCurrentVehicleRegoText TextView \"TRK1\"", lastScreen);
                Assert.Contains("LogbookCurrentVehicleOdoText TextView \"100000\"", lastScreen);
            }
        }

        [Fact]
        public async Task AChangedVehicleShowsOnTheDevicePanelAndIsStillCurrentAfterARestart()
        {
            using (var server = FleetServer())
            {
                var folder = PairedDataFolder(server);
                // Ann was logged in when the app was last closed.
                await Mvx.Resolve<IAppSettingsManager>().SaveDriverDepotIdAsync(7);
                var changed = Phone.Run(folder, server.Url, "tap btn_landing_vehicleinspection", "menu nav_change_vehicle", "tap LogbookNewVehicleAutoComplete 0", "wait 1",
                    "gps 44.97775 -93.26501", "tap LogbookSubmitButton", "wait 1", "screen");
                // A second run on the same folder is the restart; the current vehicle must come
                // from what the first run stored.
                var restarted = Phone.Run(folder, server.Url, "tap btn_landing_vehicleinspection", "menu nav_change_vehicle", "screen");

                Assert.Contains("VehicleRegistrationTextView TextView \"TRK1\"", changed);
                Assert.Contains("LogbookCurrentVehicleRegoText TextView \"TRK1\"", restarted);
                // The analytics log in the data folder shows the driver identified by depot id 7.
                Assert.Contains("Segment.Identify 7", File.ReadAllText(Path.Combine(folder, "standins.log")));
            }
        }
    }
}
