namespace MelreNex.US.Driver
{
    /// <summary>
    /// The depot's answer to a login or logout.
    /// </summary>
    public class DriverLoginResponse
    {
        public bool Success { get; set; }

        /// <summary>
        /// The device that holds the driver's session, if any.
        /// </summary>
        public string DeviceId { get; set; }
    }
}
