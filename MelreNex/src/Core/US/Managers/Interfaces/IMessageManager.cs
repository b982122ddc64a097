using System.Collections.Generic;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// The messages between the driver and the depot, kept on the device until they are sent.
    /// </summary>
    public interface IMessageManager
    {
        /// <summary>
        /// Stores a new message to send; a reply carries the original's id and sender alias.
        /// </summary>
        void SendNewMessage(string text, int originalMessageId, string fromAlias);

        /// <summary>
        /// Marks the messages as failed, so they are not retried.
        /// </summary>
        void UpdateMessageRetriesToMaximum(List<MessageModel> messages);

        /// <summary>
        /// The current driver's messages, newest first.
        /// </summary>
        List<MessageModel> GetAllMessages();

        /// <summary>
        /// The driver's messages that the depot does not have yet and that are still retried.
        /// </summary>
        List<MessageModel> GetUnsentMessages();

        void SaveMessages(IEnumerable<MessageModel> messages);
    }
}
