using MelreNex.US.Location;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers.Messages
{
    /// <summary>
    /// Asks the background location service for a fix: its last known one, or a new one now.
    /// </summary>
    public class GpsRequestUpdateMessage : MvxMessage
    {
        public enum GpsUpdateType
        {
            LastKnown,
            Now
        }

        public GpsRequestUpdateMessage(object sender) : base(sender)
        {
        }

        public GpsUpdateType UpdateType { get; set; }
    }

    /// <summary>
    /// Asks the background location service to update at the background or the foreground rate.
    /// </summary>
    public class GpsChangeCriteriaMessage : MvxMessage
    {
        public enum GpsUpdateSpeed
        {
            Background,
            Foreground
        }

        public GpsChangeCriteriaMessage(object sender) : base(sender)
        {
        }

        public GpsUpdateSpeed UpdateSpeed { get; set; }
    }

    /// <summary>
    /// Asks whether the background location service runs; it answers with a ping response.
    /// </summary>
    public class BackgroundLocationServerPingMessage : MvxMessage
    {
        public BackgroundLocationServerPingMessage(object sender) : base(sender)
        {
        }
    }

    public class BackgroundLocationServerPingResponseMessage : MvxMessage
    {
        public BackgroundLocationServerPingResponseMessage(object sender) : base(sender)
        {
        }
    }

    /// <summary>
    /// Asks the screen that runs the background location service to start it again.
    /// </summary>
    public class BackgroundLocationServerRestartMessage : MvxMessage
    {
        public BackgroundLocationServerRestartMessage(object sender) : base(sender)
        {
        }
    }

    /// <summary>
    /// A fix from the background location service, or the error when there is none.
    /// </summary>
    public class GpsReceivedUpdateMessage : MvxMessage
    {
        public enum GpsUpdateType
        {
            LastKnown,
            Changed
        }

        public GpsReceivedUpdateMessage(object sender) : base(sender)
        {
        }

        public GpsUpdateType UpdateType { get; set; }
        public string Error { get; set; }
        public ILocation Location { get; set; }

        /// <summary>
        /// The age of the fix in milliseconds.
        /// </summary>
        public long GpsLastUpdatedOffset { get; set; }
    }

    /// <summary>
    /// The current driver or the driver's details changed.
    /// </summary>
    public class CurrentDriverUpdatedMessage : MvxMessage
    {
        public CurrentDriverUpdatedMessage(object sender) : base(sender)
        {
        }
    }

    /// <summary>
    /// A vehicle inspection was saved for the driver.
    /// </summary>
    public class OnInspectionCreated : MvxMessage
    {
        public OnInspectionCreated(object sender) : base(sender)
        {
        }

        public long? DriverId { get; set; }
    }
}
