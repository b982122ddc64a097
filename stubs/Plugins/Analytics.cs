// Stand-ins for the analytics and crash-report services: Segment (Segment.Model.Properties and
// the Analytics calls: track, screen, identify, reset), Xamarin Insights and HockeyApp's MetricsManager. Nothing is sent anywhere: each call is
// written as a line to standins.log in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Segment.Model
{
    public class Properties : Dictionary<string, object>
    {
    }
}

namespace Segment
{
    public static class Analytics
    {
        public static void Track(string userId, string eventName, IDictionary<string, object> properties)
            => StandInLog.Write("Segment.Track", $"{userId} {eventName}", Text(properties));

        public static void Screen(string userId, string name, IDictionary<string, object> properties)
            => StandInLog.Write("Segment.Screen", $"{userId} {name}", Text(properties));

        public static void Identify(string userId, IDictionary<string, object> traits)
            => StandInLog.Write("Segment.Identify", userId, Text(traits));

        public static void Reset() => StandInLog.Write("Segment.Reset", string.Empty, null);

        private static IDictionary<string, string> Text(IDictionary<string, object> values)
            => values?.ToDictionary(v => v.Key, v => v.Value?.ToString());
    }
}

namespace Xamarin
{
    public interface ITrackHandle : IDisposable
    {
        void Start();

        void Stop();
    }

    public static class Insights
    {
        public enum Severity
        {
            Warning,
            Error,
            Critical
        }

        public static void Report(Exception exception, IDictionary<string, string> extraData, Severity warningLevel = Severity.Warning)
            => StandInLog.Write("Insights.Report", $"{warningLevel} {exception?.GetType().Name}: {exception?.Message}", extraData);

        public static void Track(string trackIdentifier, IDictionary<string, string> table = null)
            => StandInLog.Write("Insights.Track", trackIdentifier, table);

        public static ITrackHandle TrackTime(string identifier, IDictionary<string, string> table = null)
            => new TrackHandle(identifier, table);

        public static void Identify(string uid, IDictionary<string, string> table)
            => StandInLog.Write("Insights.Identify", uid, table);

        private class TrackHandle : ITrackHandle
        {
            private readonly string _identifier;
            private readonly IDictionary<string, string> _table;
            private DateTime? _started;

            public TrackHandle(string identifier, IDictionary<string, string> table)
            {
                _identifier = identifier;
                _table = table;
            }

            public void Start() => _started = DateTime.UtcNow;

            public void Dispose() => Stop();

            public void Stop()
            {
                if (_started == null)
                    return;
                StandInLog.Write("Insights.TrackTime", $"{_identifier} {(DateTime.UtcNow - _started.Value).TotalMilliseconds:0} ms", _table);
                _started = null;
            }
        }
    }
}

namespace HockeyApp
{
    public static class MetricsManager
    {
        public static void TrackEvent(string eventName) => StandInLog.Write("HockeyApp.TrackEvent", eventName, null);
    }
}

internal static class StandInLog
{
    private static readonly object _lock = new object();

    public static void Write(string source, string text, IDictionary<string, string> data)
    {
        // The folder is read on every write, so changing the AppContext entry redirects later
        // lines; the lock orders appends only within this process.
        var folder = AppContext.GetData("MelreNex.DataFolder") as string
            ?? Path.Combine(Environment.CurrentDirectory, "appdata");
        var extra = data == null ? "" : " " + string.Join(", ", data.Select(d => $"{d.Key}={d.Value}"));
        lock (_lock)
        {
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "standins.log"), $"{DateTime.UtcNow:o} {source} {text}{extra}{Environment.NewLine}");
        }
    }
}
