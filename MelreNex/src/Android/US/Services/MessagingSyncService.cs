using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Support.V4.Content;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.US.Driver;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Sends the driver's messages to the depot and fetches the depot's, telling the inbox as it
	/// goes.
	/// </summary>
	[Service]
	[IntentFilter(new[] { AndroidConstants.SendAllMessagesServiceIntent, AndroidConstants.GetUnreceivedMessagesServiceIntent })]
	public class MessagingSyncService : BaseApplicationSyncService
	{
		public const string SYNCROUTINE_IN_PROGRESS = "GARROTODriver.MessagingSyncInProgress";
		public const string SYNCROUTINE_DONE = "GARROTODriver.MessagingSyncDone";

		public static event EventHandler<OnMessageListChangedEventArgs> OnMessageListChanged;

		public MessagingSyncService()
			: base("MessagingSyncService")
		{
		}

		/// <summary>
		/// Only for a logged-in driver; the inbox is told of the list whether or not the server
		/// could be reached.
		/// </summary>
		protected override void HandleSync(Intent intent)
		{
			var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
			if (driver?.DepotId == null)
			{
				return;
			}

			var broadcasts = LocalBroadcastManager.GetInstance(this);
			broadcasts.SendBroadcast(new Intent(SYNCROUTINE_IN_PROGRESS));
			try
			{
				var messageManager = Mvx.Resolve<IMessageManager>();
				var newOnTop = intent.Action == AndroidConstants.GetUnreceivedMessagesServiceIntent
					? GetUnreceivedMessages(messageManager, driver.DepotId.Value)
					: SendAllMessages(messageManager);
				OnMessageListChanged?.Invoke(this, new OnMessageListChangedEventArgs { ScrollUp = newOnTop });
			}
			finally
			{
				broadcasts.SendBroadcast(new Intent(SYNCROUTINE_DONE));
			}
		}

		/// <summary>
		/// Stores the depot's new messages and tells the server they were received; true when
		/// there were any.
		/// </summary>
		private static bool GetUnreceivedMessages(IMessageManager messageManager, long driverId)
		{
			var webServiceManager = Mvx.Resolve<IWebServiceManager>();
			var result = webServiceManager.GetMessagesByQueryString("driverId=" + driverId);
			if (!result.WebServiceResult.Success || result.DataSet == null || result.DataSet.Count == 0)
			{
				return false;
			}

			foreach (var message in result.DataSet)
			{
				message.FromDepot = true;
				message.Status = MessageStatus.Received;
			}
			messageManager.SaveMessages(result.DataSet);
			webServiceManager.UpdateMessagesRemoteStatusAsync(result.DataSet).GetAwaiter().GetResult();
			return true;
		}

		/// <summary>
		/// Sends the messages that the depot does not have; the server answers for each in turn.
		/// A message it did not take counts a retry. True when there were any.
		/// </summary>
		private static bool SendAllMessages(IMessageManager messageManager)
		{
			var messages = messageManager.GetUnsentMessages();
			if (messages.Count == 0)
			{
				return false;
			}

			var result = Mvx.Resolve<IWebServiceManager>().SendAllMessages(messages);
			var answers = result.WebServiceResult.Success ? result.DataSet ?? new List<SendMessageResultModel>() : new List<SendMessageResultModel>();
			for (var i = 0; i < messages.Count; i++)
			{
				if (i < answers.Count && answers[i].Success)
				{
					messages[i].RemoteId = answers[i].RemoteId;
					messages[i].Status = MessageStatus.ReceivedByDepot;
				}
				else
				{
					messages[i].Retries++;
				}
			}
			messageManager.SaveMessages(messages);
			return true;
		}
	}
}
