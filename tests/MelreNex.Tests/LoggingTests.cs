/*
 * Checks that Logger appends level, tag and message lines to a file in the test data folder, and
 * that TimerHolder logs an elapsed time once through a fake ILogger. TestApp.Reset gives each test
 * a fresh state.
 */
using System.IO;
using System.Text;
using MelreNex.US.Logging;
using Xunit;

namespace MelreNex.Tests
{
    public class LoggingTests
    {
        public LoggingTests()
        {
            TestApp.Reset();
        }

        [Fact]
        public void LoggerAppendsLevelTagAndMessageToItsFileInTheDataFolder()
        {
            var logger = new Logger();
            logger.LogMessage("first", LogLevel.Warn, "Sync");
            logger.LogMessage("second", LogLevel.Error);

            Assert.StartsWith(TestApp.DataFolder, logger.GetFilePath());
            var lines = Encoding.UTF8.GetString(logger.SafeReadLogFile(logger.GetFilePath())).TrimEnd().Split('\n');
            Assert.EndsWith("Warn [Sync] first", lines[0].TrimEnd());
            // Without a tag the brackets stay empty.
            Assert.EndsWith("Error [] second", lines[1].TrimEnd());
            // Reading a file that does not exist gives an empty result and no exception.
            Assert.Empty(logger.SafeReadLogFile(Path.Combine(TestApp.DataFolder, "missing.log")));
        }

        [Fact]
        public void TimerHolderLogsTheElapsedTimeUnderTheMetricNameOnce()
        {
            var holder = new TimerHolder(Fake<ILogger>.Create(out var logger));

            holder.TimerStop(holder.TimerStart(TimerTypeEnum.ShowingHelpOverlay), "shown");

            var (name, args) = Assert.Single(logger.Calls);
            Assert.StartsWith("showHelpOverlay: ", (string)args[0]);
            // A second stop of the same timer returns 0 and logs nothing more.
            Assert.Equal(0, holder.TimerStop(TimerTypeEnum.ShowingHelpOverlay));
            Assert.Single(logger.Calls);
        }
    }
}
