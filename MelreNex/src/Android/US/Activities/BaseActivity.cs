namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// Base for the app's screens with a layout of their own.
	/// </summary>
	public abstract class BaseActivity : AbstractActivity
	{
	}
}
