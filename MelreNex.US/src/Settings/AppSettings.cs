/*
 * Reads and writes app settings through the settings plugin, resolved from the container on every
 * access: the database version number and whether terms were accepted.
 */
using MelreNex.US.Database;
using MvvmCross.Platform;
using PluginSettings = Plugin.Settings.Abstractions.ISettings;

namespace MelreNex.US.Settings
{
    public static class AppSettings
    {
        internal const string KeyDatabaseVersionNumber = "database_version_number_key";
        internal const string KeyTermsHadBeenAccepted = "terms_had_been_accepted";

        private const bool DefaultTermsHadBeenAccepted = false;

        private static PluginSettings Settings => Mvx.Resolve<PluginSettings>();

        /// <summary>
        /// Resolved once when the class's statics initialize, so IDataMigrationManager must be
        /// registered before AppSettings is first used.
        /// </summary>
        private static int _databaseVersionNumberForThisRelease { get; } = Mvx.Resolve<IDataMigrationManager>().DatabaseVersionNumber;

        public static int DatabaseVersionNumber
        {
            get
            {
                var oldMigrationScriptVersion = 1;

                var currentMigrationScriptVersion = Settings.GetValueOrDefault(KeyDatabaseVersionNumber,
                    oldMigrationScriptVersion);

                // A stored 1, or no stored value, is replaced by this release's version and
                // written back; e.g. stored 1 with release version 5 returns and stores 5, while
                // stored 3 returns 3 unchanged.
                if (currentMigrationScriptVersion == oldMigrationScriptVersion)
                {
                    Settings.AddOrUpdateValue(KeyDatabaseVersionNumber, _databaseVersionNumberForThisRelease);

                    currentMigrationScriptVersion = _databaseVersionNumberForThisRelease;
                }

                return currentMigrationScriptVersion;
            }
            set
            {
                Settings.AddOrUpdateValue(KeyDatabaseVersionNumber, value);
            }
        }

        public static bool TermsHadBeenAccepted
        {
            get
            {
                return Settings.GetValueOrDefault(
                    KeyTermsHadBeenAccepted,
                    DefaultTermsHadBeenAccepted
                );
            }
            set
            {
                Settings.AddOrUpdateValue(
                    KeyTermsHadBeenAccepted,
                    value
                );
            }
        }
    }
}
