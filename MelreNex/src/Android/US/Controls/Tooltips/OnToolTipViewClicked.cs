/*
 * Callback invoked with the tooltip view that was clicked.
 */
namespace MelreNex.Android.US.Controls.Tooltips
{
	public delegate void OnToolTipViewClicked(ToolTipView toolTipView);
}
