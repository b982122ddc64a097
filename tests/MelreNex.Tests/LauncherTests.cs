using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using MelreNex.US.Association;
using MelreNex.US.DemoDriver;
using MelreNex.US.MVVM;
using MelreNex.US.Time;
using MvvmCross.Platform;
using Xunit;

namespace MelreNex.Tests
{
    /// <summary>
    /// The app started as the host starts it: Main, then the launcher activity, on a main thread
    /// of its own, driven by the host's commands.
    /// </summary>
    public static class Phone
    {
        /// <summary>
        /// TrackedCommand keeps the first insights it resolves for the whole run: the tests' own,
        /// not those of an app that a run starts.
        /// </summary>
        static Phone()
        {
            TestApp.Reset();
            new TrackedCommand(() => { }).Execute(null);
        }

        /// <summary>
        /// Runs the commands against a fresh start of the app on a fresh data folder (or the one
        /// given), and returns what the host wrote.
        /// </summary>
        public static string Run(string dataFolder, string serverUrl, params string[] commands) => Run(dataFolder, serverUrl, null, commands);

        /// <summary>
        /// As Run, with what the driver has done before the commands (such as a login) done right
        /// after the start, on the app's main thread.
        /// </summary>
        public static string Run(string dataFolder, string serverUrl, Action started, params string[] commands)
        {
            // The process-wide insights that TrackedCommand keeps are the tests' own.
            _ = TestApp.Insights;
            var output = new StringWriter();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    var host = new Host(dataFolder ?? Path.Combine(Path.GetTempPath(), "melrenex-tests", Guid.NewGuid().ToString("N")), serverUrl, output);
                    host.Start();
                    started?.Invoke();
                    foreach (var command in commands)
                    {
                        output.WriteLine("> " + command);
                        host.Execute(command);
                    }
                    // The app's process ends with the run: its timers stop.
                    Mvx.Resolve<ITimeManager>().StopAllTimers();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception(output.ToString(), failure);
            return output.ToString();
        }

        /// <summary>
        /// A data folder as a demo sign-up leaves it (the depot's copy of the sign-up is refused
        /// and stays queued).
        /// </summary>
        public static string DemoDriverDataFolder()
        {
            AppContext.SetData("MelreNex.ServerUrl", "http://127.0.0.1:9/");
            InitializedApp.Start();
            Task.Run(() => Mvx.Resolve<IDemoDriverManager>().SignUpAsync("Dana", "Driver", "dana@fleet.example", "US")).Wait();
            return TestApp.DataFolder;
        }

        /// <summary>
        /// A data folder as pairing with the fleet's server at that address leaves it.
        /// </summary>
        public static string FleetDeviceDataFolder(string serverUrl)
        {
            AppContext.SetData("MelreNex.ServerUrl", serverUrl);
            InitializedApp.Start();
            var associationManager = Mvx.Resolve<IAssociationManager>();
            associationManager.ProcessAssociation(Task.Run(() => associationManager.ActivateDeviceAsync("fleet-token-1")).Result.Data);
            return TestApp.DataFolder;
        }
    }

    public class LauncherTests
    {
        [Fact]
        public void AFreshDeviceOpensOnTheSignUpOptions()
        {
            var output = Phone.Run(null, null, "screen");

            Assert.Contains("activity DriverSignUpOptionsView", output);
            Assert.Contains("CurrentRegion TextView \"US Prod\"", output);
            Assert.Contains("demoDriverSignUpNext Button \"Try the free demo\"", output);
            Assert.Contains("authenticate Button \"Enter authorization code\"", output);
        }

        [Fact]
        public void ASignedUpDemoDriverOpensOnTheLandingPage()
        {
            var output = Phone.Run(Phone.DemoDriverDataFolder(), null, "screen");

            Assert.Contains("activity MainActivity", output);
            Assert.Contains("fragment LandingPageFragment", output);
            Assert.Contains("app_subtitle TextView \"Electronic logbook (demo)\"", output);
        }
    }
}
