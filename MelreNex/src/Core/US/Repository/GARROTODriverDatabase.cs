using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.US.Association;
using MelreNex.US.BaseModels;
using MvvmCross.Platform;

namespace MelreNex.Core.US.Repository
{
    /// <summary>
    /// Static access to the app's database, kept beside IDatabaseManager; every call goes to the
    /// registered IDatabaseManager.
    /// </summary>
    public static class GARROTODriverDatabase
    {
        private static IDatabaseManager Database => Mvx.Resolve<IDatabaseManager>();

        public static T GetItem<T>(int id) where T : BaseAutoIncrementModel, new()
        {
            return Database.GetItem<T>(id);
        }

        public static LogbookSnapshotModel GetSnapshotByIdentifier(string identifier)
        {
            return Database.GetAllItems<LogbookSnapshotModel>().FirstOrDefault(s => s.Identifier == identifier);
        }

        public static IEnumerable<LogbookSnapshotActivityModel> GetAllSnapshotActivitiesBySnapshotId(int snapshotId)
        {
            return Database.GetAllItems<LogbookSnapshotActivityModel>().Where(a => a.SnapshotId == snapshotId).ToList();
        }

        public static IEnumerable<LogbookSnapshotNoteModel> GetAllSnapshotNotesByActivityId(int activityId)
        {
            return Database.GetAllItems<LogbookSnapshotNoteModel>().Where(n => n.SnapshotActivityId == activityId).ToList();
        }

        /// <summary>
        /// Inserts or updates; an inserted model gets its key (ID or Id) set.
        /// </summary>
        public static void SaveItem(IBaseModel item)
        {
            Database.SaveItem(item);
        }

        public static void RunTransaction(InTransaction transaction)
        {
            Database.RunTransaction(transaction);
        }

        public static void DeleteAllRows<T>() where T : IBaseModel
        {
            Database.DeleteAllRows<T>();
        }

        public static int DeleteItem<T>(int id) where T : IBaseModel
        {
            return Database.DeleteItem<T>(id);
        }

        public static T GetActiveAssociation<T>() where T : IAssociationModel, new()
        {
            return Database.GetAllItems<T>().FirstOrDefault(a => a.IsActive);
        }

        /// <summary>
        /// The latest association stored in the given model's table.
        /// </summary>
        public static T GetPreviousAssociation<T>() where T : IAssociationModel, new()
        {
            return Database.GetAllItems<T>().OrderByDescending(a => a.Timestamp).FirstOrDefault();
        }

        /// <summary>
        /// Whether the table of the stored model (of MelreNex.US or the core) with this class name exists.
        /// </summary>
        public static bool TableExists(string tableName)
        {
            var modelType = new[] { typeof(IBaseModel).Assembly, typeof(GARROTODriverDatabase).Assembly }
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == tableName && typeof(IBaseModel).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
            return modelType != null && (bool)typeof(IDatabaseManager).GetMethod(nameof(IDatabaseManager.TableExists))
                .MakeGenericMethod(modelType).Invoke(Database, null);
        }

        /// <summary>
        /// Pairing attempts that did not activate the device since the given time, oldest first.
        /// </summary>
        public static IEnumerable<DeviceActivationModel> GetRecentFailedAttempts(DateTime since)
        {
            return Database.GetAllItems<DeviceActivationModel>()
                .Where(a => !a.IsActive && a.Timestamp >= since)
                .OrderBy(a => a.Timestamp)
                .ToList();
        }
    }
}
