using System;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The device settings that the fleet's server gives; screens showing them listen for changes.
    /// </summary>
    public class SettingsManager
    {
        public static event EventHandler OnSettingsChanged;
    }
}
