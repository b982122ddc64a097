using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using MelreNex.Core.US.Models;

namespace MelreNex.Android.US.Adapters
{
	/// <summary>
	/// The items of an inspection's checklist, a row each.
	/// </summary>
	public class InspectionItemListAdapter : ArrayAdapter<InspectionItem>
	{
		public InspectionItemListAdapter(Context context, IList<InspectionItem> items)
			: base(context, global::Android.Resource.Layout.SimpleListItem1, items)
		{
		}
	}
}
