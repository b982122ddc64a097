/*
 * Shows the messages from IMessageManager, read once when the adapter is built and again on
 * RefreshData. Each row is inflated from one of two layouts, chosen by FromDepot. Depot rows show
 * the sender alias and a Reply button that starts NewMessageScreenActivity with the original
 * message's id and alias as extras. Driver rows show a status derived from RemoteId and
 * MessageManager.IsPending. GetPendingMessages filters the same held list, so it reflects the last
 * read rather than the store.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.Activities;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Adapters
{
	/// <summary>
	/// The message threads with the depot, newest first: a depot message with its Reply button,
	/// a driver's message with whether it was sent.
	/// </summary>
	public class MessageThreadListAdapter : BaseAdapter
	{
		private readonly Activity _activity;
		/// <summary>
		/// Only ever replaced as a whole by the constructor and RefreshData.
		/// </summary>
		private List<MessageModel> _messages;

		public MessageThreadListAdapter(Activity activity)
		{
			_activity = activity;
			_messages = Mvx.Resolve<IMessageManager>().GetAllMessages();
		}

		public override int Count { get { return _messages.Count; } }

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var message = _messages[position];
			// Depot and driver messages use different layouts, and the rest of GetView fills the
			// view ids that both layouts share.
			var view = _activity.LayoutInflater.Inflate(message.FromDepot ? Resource.Layout.MessageThreadServerItemLayout : Resource.Layout.MessageThreadDeviceItemLayout, parent, false);
			view.FindViewById<TextView>(Resource.Id.MessageBodyTextview).Text = message.Text;
			view.FindViewById<TextView>(Resource.Id.MessageTimestampTextView).Text = message.CreatedTimeStamp.ToString(Main.TimeFormat);
			if (message.FromDepot)
			{
				view.FindViewById<TextView>(Resource.Id.MessageDetailsTextView).Text = string.Format(_activity.GetString(Resource.String.MessageFromAliasText), message.FromAlias);
				view.FindViewById(Resource.Id.ReplyToMessageButton).Click += (sender, e) => Reply(message);
			}
			else
			{
				// A nonzero RemoteId counts as sent and is checked first. Otherwise a pending
				// message reads as sending, and any other message reads as not sent.
				view.FindViewById<TextView>(Resource.Id.MessageDetailsTextView).Text = _activity.GetString(
					message.RemoteId != 0 ? Resource.String.MessageSentText
					: MessageManager.IsPending(message) ? Resource.String.MessageSendingText
					: Resource.String.MessageNotSentText);
			}
			return view;
		}

		private void Reply(MessageModel message)
		{
			var intent = new Intent(_activity, typeof(NewMessageScreenActivity));
			// These extras carry what the new message screen needs to address a reply: the
			// original message's remote id, as an int, and its sender alias.
			intent.PutExtra(AndroidConstants.ReplyToMessageOriginalIDExtraTag, (int)message.RemoteId);
			intent.PutExtra(AndroidConstants.ReplyToMessageOriginalFromExtraTag, message.FromAlias);
			_activity.StartActivity(intent);
		}

		/// <summary>
		/// Reads the messages again.
		/// </summary>
		public void RefreshData()
		{
			_messages = Mvx.Resolve<IMessageManager>().GetAllMessages();
			NotifyDataSetChanged();
		}

		/// <summary>
		/// Filters the list held since the last read, using the same IsPending test that GetView
		/// uses for the sending status.
		/// </summary>
		public List<MessageModel> GetPendingMessages()
		{
			return _messages.Where(MessageManager.IsPending).ToList();
		}
	}
}
