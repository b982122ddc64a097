using System.Threading.Tasks;

namespace MelreNex.US.Database
{
    /// <summary>
    /// Manager responsible for driving database migrations
    /// </summary>
    public interface IDataMigrationManager
    {
        /// <summary>
        /// Brings the local database up to the current schema.
        /// </summary>
        Task Migrate();

        bool HasMigrationExecuted { get; }

        int DatabaseVersionNumber { get; }
    }
}
