/*
 * When the screen starts, this runs the base start logic and then publishes a screen message that
 * marks Help as the current screen.
 */
using MelreNex.US.MVVM;
using MelreNex.US.Segment;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.Help
{
	public class HelpViewModel : BaseViewModel
	{
		public override void Start()
		{
			base.Start ();

			Mvx.Resolve<IMvxMessenger> ().Publish (new SegmentScreenMessage (this) { Screen = SegmentScreen.Help });
		}
	}
}
