/*
 * Saves and lists the depot messages of the signed-in driver. SendNewMessage stores a new driver
 * message as Created, and GetUnsentMessages lists the pending ones oldest first.
 * UpdateMessageRetriesToMaximum gives messages up by raising their retries to MaximumRetries,
 * which takes them out of IsPending. Every list is built by reading all stored messages and
 * filtering them in memory.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Repository;
using MelreNex.US.Driver;
using MelreNex.US.Time;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The messages between the current driver and the depot, stored through IDatabaseManager.
    /// A driver's message stays Created until the depot has it; a failed send counts a retry, and
    /// at MaximumRetries it is given up as not sent.
    /// </summary>
    public class MessageManager : IMessageManager
    {
        public const int MaximumRetries = 5;

        private readonly IDatabaseManager _databaseManager;
        private readonly IDriverManager _driverManager;
        private readonly ITimeManager _timeManager;

        public MessageManager(IDatabaseManager databaseManager, IDriverManager driverManager, ITimeManager timeManager)
        {
            _databaseManager = databaseManager;
            _driverManager = driverManager;
            _timeManager = timeManager;
        }

        /// <summary>
        /// A driver's message that is not sent yet and is still retried.
        /// </summary>
        public static bool IsPending(MessageModel message)
        {
            // A depot message is never pending; a driver message stops being pending once its
            // status leaves Created or its retries reach 5.
            return !message.FromDepot && message.Status == MessageStatus.Created && message.Retries < MaximumRetries;
        }

        public void SendNewMessage(string text, int originalMessageId, string fromAlias)
        {
            var driver = _driverManager.CurrentDriver;
            _databaseManager.SaveItem(new MessageModel
            {
                DriverId = driver?.DepotId ?? 0,
                FromAlias = driver?.Alias,
                Text = text,
                OriginalMessageId = originalMessageId,
                OriginalFromAlias = fromAlias,
                CreatedTimeStamp = _timeManager.CurrentDateTimeLocal,
                Status = MessageStatus.Created
            });
        }

        public void UpdateMessageRetriesToMaximum(List<MessageModel> messages)
        {
            // Raising retries to the maximum gives the messages up without changing their status.
            messages.ForEach(m => m.Retries = MaximumRetries);
            SaveMessages(messages);
        }

        public List<MessageModel> GetAllMessages()
        {
            var driverId = _driverManager.CurrentDriver?.DepotId;
            // With no driver signed in, every stored message is returned; the list is newest
            // first.
            return _databaseManager.GetAllItems<MessageModel>()
                .Where(m => driverId == null || m.DriverId == driverId)
                .OrderByDescending(m => m.CreatedTimeStamp)
                .ToList();
        }

        public List<MessageModel> GetUnsentMessages()
        {
            // Sorted again, oldest first, so messages go out in the order they were written.
            return GetAllMessages().Where(IsPending).OrderBy(m => m.CreatedTimeStamp).ToList();
        }

        public void SaveMessages(IEnumerable<MessageModel> messages)
        {
            // All saves run in one transaction, and messages is enumerated inside it.
            _databaseManager.RunTransaction(new InTransaction(() =>
            {
                foreach (var message in messages)
                {
                    _databaseManager.SaveItem(message);
                }
            }));
        }
    }
}
