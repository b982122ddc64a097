using System.Collections.Generic;
using MelreNex.US.Driver;

namespace MelreNex.US.Insights
{
    public interface IInsightsUtils
    {
        /// <summary>
        /// Builds the exception from T's parameterless constructor, so T must have one.
        /// </summary>
        void Report<T>(string message, Dictionary<string, string> data, ReportSeverity severity) where T : System.Exception, new();
        void Report(System.Exception exception, Dictionary<string, string> data, ReportSeverity severity);
        /// <summary>
        /// Data may be omitted; it defaults to null.
        /// </summary>
        void Track(string eventName, Dictionary<string,string> data = null);
        /// <summary>
        /// The returned handle must be stopped by the caller to end the timed event.
        /// </summary>
        Xamarin.ITrackHandle StartTimeTracking(string eventName, Dictionary<string, string> data);
        void IdentifyDriver(IDriverModel driverModel);
    }

    /// <summary>
    /// Warning is the first member and the default value.
    /// </summary>
    public enum ReportSeverity
    {
        Warning,
        Error,
    }

}
