namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// Base for screens with no layout of their own, which only host a dialog.
	/// </summary>
	public abstract class AbstractNoContentActivity : AbstractActivity
	{
		protected override int LayoutResource { get { return -1; } }

		protected override bool LoadLayoutResource { get { return false; } }
	}
}
