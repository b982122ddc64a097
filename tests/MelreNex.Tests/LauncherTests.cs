using System;
using System.IO;
using System.Threading;
using AndroidHost;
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
        /// Runs the commands against a fresh start of the app on a fresh data folder (or the one
        /// given), and returns what the host wrote.
        /// </summary>
        public static string Run(string dataFolder, string serverUrl, params string[] commands)
        {
            var output = new StringWriter();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    var host = new Host(dataFolder ?? Path.Combine(Path.GetTempPath(), "melrenex-tests", Guid.NewGuid().ToString("N")), serverUrl, output);
                    host.Start();
                    foreach (var command in commands)
                    {
                        output.WriteLine("> " + command);
                        host.Execute(command);
                    }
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
    }
}
