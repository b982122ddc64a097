namespace MelreNex.US.Http
{
    /// <summary>
    /// Defines the WebServiceResultModel class contract, this is so that that if inheritance is not
    /// possible we can still make sure that the error handling is done.
    /// </summary>
    public interface IWebServiceResultModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether the call to webservice method was completed successfully
        /// </summary>
        bool Success { get; set; }

        /// <summary>
        /// Gets or sets the error message that was returned.
        /// </summary>
        string WebServiceErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the error code that was returned.
        /// </summary>
        int? WebServiceErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the result status of the WebServerl call.
        /// </summary>
        WebServiceResultStatus WebServiceResultStatus { get; set; }
    }

    /// <summary>
    /// Defines the different statuses of the Webservice call
    /// </summary>
    public enum WebServiceResultStatus
    {
        /// <summary>
        /// DeviceOffline is the first member and therefore the default value until a call sets a
        /// status.
        /// </summary>
        DeviceOffline,
        ResponseError,
        MethodException,
        Unauthorized,
        /// <summary>
        /// Distinct from ResponseError so callers can block use until the app is updated.
        /// </summary>
        MandatoryUpdate,
        /// <summary>
        /// Success is a separate flag, so callers should check both it and this status.
        /// </summary>
        SuccessfullyCompleted,
        ServerDowntime,
        /// <summary>
        /// Returned when a login finds the driver already bound to a device; see
        /// CheckIfDriverLoggedInToAnyDeviceAsync.
        /// </summary>
        DriverAlreadyAssociatedWithDevice,
        Created,
        OK = SuccessfullyCompleted,
        Success = SuccessfullyCompleted,
        SUCCESS = SuccessfullyCompleted,
        Unauthorised = Unauthorized
    }
}
