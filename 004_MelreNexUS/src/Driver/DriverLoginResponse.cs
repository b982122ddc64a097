namespace MelreNex.US.Driver
{
    /// <summary>
    /// The depot's answer to a login or logout.
    /// </summary>
    public class DriverLoginResponse
    {
        public bool Success { get; set; }
    }
}
