/*
 * A menu entry's action, carried out by a single Navigate call.
 */
namespace MelreNex.Android.US.MenuActions
{
	public interface IMenuAction
	{
		void Navigate();
	}
}
