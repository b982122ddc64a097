using System;

namespace MelreNex.Core.US.Utils
{
    /// <summary>
    /// Distances are kept in kilometres and shown to the driver in the US locale's miles.
    /// </summary>
    public static class LocalisedDistance
    {
        private const double KilometresPerMile = 1.609344;

        public static double ConvertKmForDisplayToUserLocale(double km, int decimals)
        {
            return Math.Round(km / KilometresPerMile, decimals);
        }

        public static double ConvertToKmFromUserInput(double distance)
        {
            return distance * KilometresPerMile;
        }
    }
}
