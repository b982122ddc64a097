/*
 * Lets other code ask the logbook main screen to show driver feedback.
 */
namespace MelreNex.Android.US.Fragments
{
	public interface ILogbookMainScreenFragment
	{
		void ShowDriverFeedback();
	}
}
