/*
 * Sends error reports, events, timed events and driver identity to Xamarin Insights, and sends
 * events by name to MetricsManager as well. Each payload is first enriched by BuildAdditionalData
 * with the current driver, active association, vehicle and device details. Except for identity
 * calls, it also adds the logbook rolling list and both clocks. Every public method wraps its work
 * in a try/catch that logs the failure through the logger rather than rethrowing it. All
 * collaborators are resolved from the Mvx container only when first used, not when the object is
 * constructed.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.US.Association;
using MelreNex.US.Device;
using MelreNex.US.Driver;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using HockeyApp;
using Xamarin;

using Severity = MelreNex.US.Insights.ReportSeverity;
using XSeverity = Xamarin.Insights.Severity;
using MvvmCross.Platform;
using System;

namespace MelreNex.US.Insights
{
	public class InsightsUtils : IInsightsUtils
	{
        /// <summary>
        /// Each dependency is resolved on its first Value access. The default Lazy mode makes that
        /// first resolution thread-safe.
        /// </summary>
        private readonly Lazy<ITimeManager> _timeManager = new Lazy<ITimeManager>(Mvx.Resolve<ITimeManager>);
        private readonly Lazy<ILogger> _logger = new Lazy<ILogger>(Mvx.Resolve<ILogger>);
        private readonly Lazy<ILogbookEntryManager> _entryManager = new Lazy<ILogbookEntryManager>(Mvx.Resolve<ILogbookEntryManager>);
        private readonly Lazy<IDriverManager> _driverManager = new Lazy<IDriverManager>(Mvx.Resolve<IDriverManager>);
        private readonly Lazy<IAssociationManager> _associationManager = new Lazy<IAssociationManager>(Mvx.Resolve<IAssociationManager>);
        private readonly Lazy<IVehicleManager> _vehicleManager = new Lazy<IVehicleManager>(Mvx.Resolve<IVehicleManager>);
        private readonly Lazy<IDeviceInfo> _deviceInfo = new Lazy<IDeviceInfo>(Mvx.Resolve<IDeviceInfo>);
 
	    /// <summary>
	    /// The outer catch matters for failures in CreateException, because the non-generic Report
	    /// already catches its own errors.
	    /// </summary>
	    public void Report<T>(string message, Dictionary<string, string> data, Severity severity) where T: System.Exception, new()
	    {
	        try
	        {
                Report(CreateException<T>(message), data, severity);
	        }
	        catch (System.Exception ex)
	        {
	            _logger.Value.LogMessage($"Exception when reporting to insights: {ex.Message}", LogLevel.Error);
            }
	    }

		/// <summary>
		/// Activator passes the message to a constructor, so T needs a public constructor that
		/// takes a string. The new() constraint only guarantees a parameterless one, and a type
		/// without the string overload throws MissingMethodException here.
		/// </summary>
		internal static T CreateException<T>(string message) where T:System.Exception, new()
		{
			return (T) System.Activator.CreateInstance(typeof(T), message );
		}

        public void Report(System.Exception exception, Dictionary<string, string> data, Severity severity)
        {
            try
            {
                XSeverity xSeverity;
                // Any value other than Warning or Error, such as an out-of-range cast integer,
                // falls back to the Insights Warning severity.
                switch (severity)
                {
                    case Severity.Warning:
                        xSeverity = XSeverity.Warning;
                        break;
                    case Severity.Error:
                        xSeverity = XSeverity.Error;
                        break;
                    default:
                        xSeverity = XSeverity.Warning;
                        break;
                }

                Xamarin.Insights.Report(exception, BuildAdditionalData(data: data), xSeverity);
            }
            catch (System.Exception ex)
            {
                _logger.Value.LogMessage($"Exception when reporting to insights: {ex.Message}", LogLevel.Error);
            }
        }


        public void Track(string eventName, Dictionary<string, string> data = null)
        {
            try
            {
                Xamarin.Insights.Track(eventName, BuildAdditionalData(data: data));

                // MetricsManager receives only the event name, without the payload. If the
                // Insights call throws, this line is skipped.
                MetricsManager.TrackEvent(eventName);
            }
            catch (System.Exception ex)
            {
                _logger.Value.LogMessage($"Exception when reporting to insights: {ex.Message}", LogLevel.Error);
            }
        }

        public ITrackHandle StartTimeTracking(string eventName, Dictionary<string, string> data)
        {
            try
            {
                // The handle is created with the enriched payload and started before it is
                // returned. Any failure returns null, so callers must check the result before
                // using it.
                var handle = Xamarin.Insights.TrackTime(eventName, BuildAdditionalData(data: data));
                handle.Start();
                return handle;
            }
            catch (System.Exception ex)
            {
                _logger.Value.LogMessage($"Exception when reporting to insights: {ex.Message}", LogLevel.Error);
                return null;
            }
        }

        public void IdentifyDriver(IDriverModel driverModel)
        {
            try
            {
                // The user id is the demo driver id if one is set, else the depot id, else 0. For
                // example, DemoDriverId null and DepotId 42 give "42". Passing identify: true
                // keeps the rolling list and clock keys out of the traits. A null driverModel
                // throws inside the try and is only logged.
                Xamarin.Insights.Identify((driverModel.DemoDriverId ?? driverModel.DepotId ?? 0).ToString(), BuildAdditionalData(driverModel: driverModel, identify: true));
            }
            catch (System.Exception ex)
            {
                _logger.Value.LogMessage($"Exception when reporting to insights: {ex.Message}", LogLevel.Error);
            }
        }

	    /// <summary>
	    /// When the caller supplies a dictionary, this writes into it and returns that same
	    /// instance. Indexer assignments overwrite any existing keys with the same names, and
	    /// values may be null, for example when there is no active association.
	    /// </summary>
	    private Dictionary<string, string> BuildAdditionalData(IDriverModel driverModel = null, Dictionary<string, string> data = null, bool identify = false)
        {
            // IdentifyDriver passes its own driver, while the other paths fall back to the current
            // driver. If that is also null, only the "Driver" = "NULL" marker is written.
            driverModel = driverModel ?? _driverManager.Value.CurrentDriver;
	        data = data ?? new Dictionary<string, string>();

	        if (driverModel != null)
	        {
                data["email"] = driverModel.EmailAddress;
                data["firstName"] = driverModel.FirstName;
                data["lastName"] = driverModel.LastName;
                data["License Number"] = driverModel.LicenseNo;
                data["Organization Id"] = driverModel.OrganisationCommonID;
                data["Driver type"] = driverModel.IsDemoDriver ? "Demo" : "Full";
                
                if (driverModel.DepotId.HasValue)
                    data["Depot Id"] = driverModel.DepotId.Value.ToString();

                if (driverModel.DemoDriverId.HasValue)
	                data["Demo Driver Id"] = driverModel.DemoDriverId.Value.ToString();
	        }
	        else
	        {
	            data["Driver"] = "NULL";
	        }

            // add current association id/name
            data["Organization Name"] = _associationManager.Value.GetActiveAssociation()?.OrganisationName;
            data["Association Organization Id"] = _associationManager.Value.GetActiveAssociation()?.OrganisationId;

            // add vehicle info
	        VehicleModel vehicle = _vehicleManager.Value.CurrentVehicle;
	        if (vehicle != null)
	        {
	            data["Vehicle Depot Id"] = vehicle.DepotId.ToString();
                data["Vehicle Rego"] = vehicle.Registration;
                data["Vehicle Odo"] = vehicle.LastOdoReading.ToString();
                data["Vehicle Make"] = vehicle.Make;
                data["Vehicle Model"] = vehicle.Model;
                data["Vehicle Name"] = vehicle.DisplayName;
            }
	        else
	        {
	            // A missing vehicle is recorded as an explicit marker, not as absent keys.
	            data["Vehicle"] = "NULL";
	        }

            // add device info
            data["Device Size"] = $"{_deviceInfo.Value.Width}x{_deviceInfo.Value.Height}";
            data["Device Type"] = _deviceInfo.Value.DeviceType.ToString();
            data["Device Orientation"] = _deviceInfo.Value.Orientation.ToString();
            data["Device Screen Density"] = _deviceInfo.Value.ScreenDensity.ToString();
            data["Data Connection"] = _deviceInfo.Value.DataConnection;

            if (!identify)
            {
                // rolling list contents
                var rlist = _entryManager.Value.RollingList?.OrderByDescending(e => e.EntryTimeStamp)?.Select(e => LogRollingListEvent(e)).ToList();
                // A null RollingList makes rlist null through the ?. chain. Either null or empty
                // writes a single "Empty" entry. These keys use Add, so a caller-supplied
                // dictionary must not already contain them, or the resulting exception ends the
                // whole report in the caller's catch.
                if (rlist == null || !rlist.Any())
                {
                    data.Add("RollingList", "Empty");
                }
                else
                {
                    // Entries are sorted newest first, so RollingList[0] holds the latest
                    // EntryTimeStamp. For example, three entries produce the keys RollingList[0]
                    // through RollingList[2].
                    for (int i = 0; i < rlist.Count(); i++)
                        data.Add($"RollingList[{i}]", rlist[i]);
                }

                // The time manager's clock and the device clock are recorded side by side, so a
                // report shows any gap between them.
                data.Add("TimeManager DateTime UTC", $"{_timeManager.Value.CurrentDateTimeUtc}");
                data.Add("Device DateTime UTC", $"{System.DateTime.UtcNow}");
            }

            return data;
	    }

        /// <summary>
        /// Formats one entry as its event type and timestamp, using the current culture's default
        /// DateTime format. It appends a tag for each condition that holds. For example, a
        /// synthetic manual entry gives "&lt;EventType&gt; - &lt;timestamp&gt; Synthetic Manual".
        /// </summary>
        private static string LogRollingListEvent(LogbookEntry e)
        {
            var rvers = (e.RevisionSupersededTimeStamp.HasValue ? " Versioned Out Entry" : "");
            var synth = (e.IsSynthetic ? " Synthetic" : "");
            var manul = (e.EntryType == LogbookEntryType.Manual ? " Manual" : "");
            return $"{e.EventType} - {e.EntryTimeStamp}{rvers}{synth}{manul}";
        }
    }

    /// <summary>
    /// The time-tracking member exposes the Xamarin ITrackHandle type directly, so callers of this
    /// interface also reference Xamarin.
    /// </summary>
    public interface IInsightsUtils
    {
        void Report<T>(string message, Dictionary<string, string> data, ReportSeverity severity) where T : System.Exception, new();
        void Report(System.Exception exception, Dictionary<string, string> data, ReportSeverity severity);
        void Track(string eventName, Dictionary<string,string> data = null);
        Xamarin.ITrackHandle StartTimeTracking(string eventName, Dictionary<string, string> data);
        void IdentifyDriver(IDriverModel driverModel);
    }

    /// <summary>
    /// Report maps each of these two levels to the matching Insights severity.
    /// </summary>
    public enum ReportSeverity
    {
        Warning,
        Error,
    }
}
