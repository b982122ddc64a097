/*
 * Runs the main screen of a device paired with a fleet against a LocalServer whose Answer maps
 * each request path to a status and a body. Fleet is the usual answer, and some tests swap Answer
 * after the data folder is built, so the pairing is set up with the usual replies. The tests cover
 * login, a wrong PIN, logout, a forced logout, a refused pairing and an update prompt, each
 * checked through the screen dumps and the requests the server recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.US.Driver;
using MvvmCross.Platform;
using Xunit;

namespace MelreNex.Tests
{
    /// <summary>
    /// The main screen of a device paired with a fleet, run as the host runs it, against a local
    /// server that answers as the fleet's server does.
    /// </summary>
    public class MainScreenTests
    {
        /// <summary>
        /// Returned as the driver's pin in the drivers/7 answer.
        /// </summary>
        private const string AnnPin1234 = "$2a$04$Fl33tS3rverSaltPinA1b.vw95DASVPxwOFJhNhLVs5lRdxbfJKEm";

        /// <summary>
        /// Types three of the four PIN digits; each test types the fourth itself.
        /// </summary>
        private static readonly string[] LoginAnn = { "tap btn_landing_logbook", "type ElogDriverAutoComplete Ann Lee", "type LoginPin1Text 1", "type LoginPin2Text 2", "type LoginPin3Text 3" };

        private static (int, string) Fleet(string path)
        {
            if (path.StartsWith("app/update"))
                return (200, "{\"status\":\"Supported\"}");
            if (path.StartsWith("drivers/names"))
                return (200, "[{\"depotId\":7,\"firstName\":\"Ann\",\"lastName\":\"Lee\"}]");
            if (path == "drivers/7")
                return (200, "{\"driver\":{\"depotId\":7,\"firstName\":\"Ann\",\"lastName\":\"Lee\",\"pin\":\"" + AnnPin1234 + "\"}}");
            if (path == "drivers/7/session")
                return (200, "{\"success\":true}");
            // Every path not matched above gets 201 with an organisation id and a device id.
            return (201, "{\"orgId\":\"ORG1\",\"deviceId\":\"device-1\"}");
        }

        /// <summary>
        /// A paired device on which Ann logged in before the app was closed.
        /// </summary>
        private static string AnnLoggedIn(LocalServer server)
        {
            var dataFolder = Phone.FleetDeviceDataFolder(server.Url);
            var driverManager = Mvx.Resolve<IDriverManager>();
            driverManager.SaveDriver(new DriverModel { DepotId = 7, FirstName = "Ann", LastName = "Lee" });
            // Runs the asynchronous login on the thread pool and blocks until it finishes.
            Task.Run(() => driverManager.DriverLoginAsync(7)).Wait();
            return dataFolder;
        }

        [Fact]
        public void ALoginOpensTheLogbookAskedForBeforeIt()
        {
            using (var server = new LocalServer { Answer = Fleet }.Start())
            {
                var folder = Phone.FleetDeviceDataFolder(server.Url);
                var output = Phone.Run(folder, server.Url, LoginAnn.Concat(new[] { "screen", "type LoginPin4Text 4", "tap button_login", "screen" }).ToArray());

                Assert.Contains("activity LoginScreenActivity", output);
                Assert.Contains("button_login Button \"Log in\"", output);
                Assert.Contains(server.Requests, r => r.Method == "POST" && r.Path == "drivers/7/session" && r.Body.Contains("\"Login\""));
                // The logbook screen appears after the login tap.
                Assert.Contains("activity PeriodTimeLinesView", output.Substring(output.IndexOf("> tap button_login")));
                Assert.Contains("Insights.Identify 7 ", File.ReadAllText(Path.Combine(folder, "standins.log")));
            }
        }

        [Fact]
        public void AWrongPinIsRefused()
        {
            using (var server = new LocalServer { Answer = Fleet }.Start())
            {
                // The fourth digit is 5 here.
                var output = Phone.Run(Phone.FleetDeviceDataFolder(server.Url), server.Url, LoginAnn.Concat(new[] { "type LoginPin4Text 5", "tap button_login", "screen" }).ToArray());

                Assert.Contains("ElogLoginErrorMessageText TextView \"Wrong PIN\"", output.Substring(output.LastIndexOf("activity ")));
                // A refused PIN sends no session request.
                Assert.DoesNotContain(server.Requests, r => r.Path == "drivers/7/session");
            }
        }

        [Fact]
        public void LogoutEndsTheSessionAndAsksForALoginAgain()
        {
            using (var server = new LocalServer { Answer = Fleet }.Start())
            {
                var output = Phone.Run(AnnLoggedIn(server), server.Url, "menu nav_logout", "screen", "tap logoutYesButton", "tap btn_landing_vehicleinspection", "screen");

                Assert.Contains("logoutText TextView \"Log out?\"", output);
                Assert.Contains(server.Requests, r => r.Method == "POST" && r.Path == "drivers/7/session" && r.Body.Contains("\"Logout\""));
                // Only the last dump is checked, which comes after the tap that follows logout.
                Assert.Contains("activity LoginScreenActivity", output.Substring(output.LastIndexOf("> screen")));
            }
        }

        [Fact]
        public void ADriverLoggedInOnAnotherDeviceIsLoggedOutHere()
        {
            using (var server = new LocalServer { Answer = Fleet }.Start())
            {
                var dataFolder = AnnLoggedIn(server);
                // The session answer names device-2, while the default pairing answer names
                // device-1.
                server.Answer = path => path == "drivers/7/session" ? (200, "{\"success\":true,\"deviceId\":\"device-2\"}") : Fleet(path);

                var output = Phone.Run(dataFolder, server.Url, "wait 1", "screen", "tap positive", "tap btn_landing_vehicleinspection", "screen");

                Assert.Contains("activity ForceLogoutScreenActivity", output);
                Assert.Contains("dialog Logged out | You have been logged out because you logged in on another device.", output);
                Assert.Contains("activity LoginScreenActivity", output.Substring(output.LastIndexOf("> screen")));
            }
        }

        [Fact]
        public void APairingThatTheServerRefusesIsRemoved()
        {
            using (var server = new LocalServer { Answer = Fleet }.Start())
            {
                var dataFolder = Phone.FleetDeviceDataFolder(server.Url);
                // From now on every request gets a 401.
                server.Answer = path => (401, "{}");

                var output = Phone.Run(dataFolder, server.Url, "wait 2", "screen");

                Assert.Contains("activity DriverSignUpOptionsView", output);
                Assert.Contains("dialog Pairing removed", output);
            }
        }

        [Fact]
        public void AnOldVersionIsOfferedTheUpdate()
        {
            using (var server = new LocalServer { Answer = Fleet }.Start())
            {
                var dataFolder = Phone.FleetDeviceDataFolder(server.Url);
                // The update check answers Deprecated with a deadline, and every other path gets
                // the usual answer.
                server.Answer = path => path.StartsWith("app/update") ? (200, "{\"status\":\"Deprecated\",\"deadline\":\"2030-01-31T00:00:00Z\"}") : Fleet(path);

                var output = Phone.Run(dataFolder, server.Url, "screen");

                Assert.Contains("activity UpdateScreenActivity", output);
                Assert.Contains("dialog Update available | A new version of the app is available. Update by", output);
                Assert.Contains("2030", output);
            }
        }
    }
}
