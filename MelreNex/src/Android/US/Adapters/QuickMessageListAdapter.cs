/*
 * Adapts a list of quick messages to rows that show each message's text. The same list goes to
 * ArrayAdapter, so Count and item lookup come from the base class.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelreNex.Core.US.Models;

namespace MelreNex.Android.US.Adapters
{
	/// <summary>
	/// The quick messages, a row each showing its text.
	/// </summary>
	public class QuickMessageListAdapter : ArrayAdapter<QuickMessageModel>
	{
		private readonly Context _context;
		private readonly IList<QuickMessageModel> _quickMessages;

		public QuickMessageListAdapter(Context context, IList<QuickMessageModel> quickMessages)
			: base(context, Resource.Layout.QuickMessageListItemLayout, quickMessages)
		{
			_context = context;
			_quickMessages = quickMessages;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Each row is inflated from the layout and filled from _quickMessages at the same
			// position.
			var view = LayoutInflater.From(_context).Inflate(Resource.Layout.QuickMessageListItemLayout, parent, false);
			view.FindViewById<TextView>(Resource.Id.QuickMessageListItemText).Text = _quickMessages[position].Text;
			return view;
		}
	}
}
