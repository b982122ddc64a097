namespace MelreNex.Core.US.Utils
{
    /// <summary>
    /// Checks of the values a driver enters; each gives the error text, or null when valid.
    /// </summary>
    public static class ValidationUtil
    {
        public const double MaxOdometerKm = 9999999;

        public static string ValidateOdometerValue(double? odometerKm)
        {
            if (!odometerKm.HasValue || odometerKm.Value == 0)
            {
                return "Please enter an odometer reading";
            }
            if (odometerKm.Value > MaxOdometerKm)
            {
                return "The odometer reading is too high";
            }
            return null;
        }
    }
}
