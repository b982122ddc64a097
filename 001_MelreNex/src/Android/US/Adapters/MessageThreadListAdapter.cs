using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using MelreNex.Core.US.Models;

namespace MelreNex.Android.US.Adapters
{
	/// <summary>
	/// The message threads with the depot, newest first.
	/// </summary>
	public class MessageThreadListAdapter : BaseAdapter
	{
		private readonly Activity _activity;
		private List<MessageModel> _messages = new List<MessageModel>();

		public MessageThreadListAdapter(Activity activity)
		{
			_activity = activity;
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
			var view = convertView as TextView ?? new TextView(_activity);
			view.Text = _messages[position].ToString();
			return view;
		}

		public void RefreshData()
		{
			NotifyDataSetChanged();
		}

		public List<MessageModel> GetPendingMessages()
		{
			return _messages.ToList();
		}
	}
}
