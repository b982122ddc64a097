namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// Whether a value the driver entered is valid, and if not, why.
    /// </summary>
    public class ValidationResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
