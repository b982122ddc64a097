/*
 * Event data carrying a single flag, ReloadEntriesFromDb, for handlers of an entry update.
 */
using System;

namespace MelreNex.US.Logbook
{
    public class UpdateEntryEventArgs : EventArgs
    {
        public bool ReloadEntriesFromDb { get; set; }
    }
}
