/*
 * Named stopwatch contract. A timer is started either with a TimerTypeEnum id or with a returned
 * string id, and is stopped with the same id; the stop call also takes a message and a log level.
 * The enum form returns the elapsed time as a double, the string form as a TimeSpan.
 */
using System;
using MelreNex.US.Base;

namespace MelreNex.US.Logging
{
    public interface ITimerHolder
    {
        TimerTypeEnum TimerStart(TimerTypeEnum id);
        string TimerStart();
        double TimerStop(TimerTypeEnum id, string message = "", LogLevel logLevel = LogLevel.Debug);
        TimeSpan TimerStop(string id, string message, LogLevel logLevel = LogLevel.Debug);
    }

    public enum TimerTypeEnum
    {
        [Description("none")] None,

        [Description("duration")] DutyStatusChanged,

        [Description("asyncTaskDuration")] DutyStatusChangedAsyncTask,

        [Description("gpsLocation")] GpsLocation,
        [Description("gpsAddress")] GpsAddress,

        [Description("submittedInspectionChecklistDuration")]
        SubmittedInspectionChecklistDuration,

        [Description("showHelpOverlay")] ShowingHelpOverlay,
        [Description("showChangeDutyStatus")] ShowChangeDutyStatus
    }
}
