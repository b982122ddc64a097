using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using MelreNex.Core.US.Models;

namespace MelreNex.Android.US.Adapters
{
	/// <summary>
	/// The quick messages, a row each.
	/// </summary>
	public class QuickMessageListAdapter : ArrayAdapter<QuickMessageModel>
	{
		public QuickMessageListAdapter(Context context, IList<QuickMessageModel> quickMessages)
			: base(context, global::Android.Resource.Layout.SimpleListItem1, quickMessages)
		{
		}
	}
}
