using Android.Content;
using Android.Widget;

namespace MelreNex.Android.US.Controls.Tooltips
{
	/// <summary>
	/// A tooltip shown next to a view; its click is reported through OnToolTipViewClicked.
	/// </summary>
	public class ToolTipView : LinearLayout
	{
		public ToolTipView(Context context) : base(context)
		{
		}
	}
}
