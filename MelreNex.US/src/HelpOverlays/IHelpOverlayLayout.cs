/*
 * A view that toggles a keyed help overlay image, reporting the new state by return value and by
 * events.
 */
using System;
using MelreNex.US.Events;

namespace MelreNex.US.HelpOverlays
{
	public interface IHelpOverlayLayout
	{
	    OverlayState ToggleOverlay(string overlayKey, int overlayLayoutImage);

        event EventHandler<EventArgs<OverlayState>> OverlayStateChanged;
        event EventHandler OverlayHidden;
        bool HideOverlay();
    }
}
