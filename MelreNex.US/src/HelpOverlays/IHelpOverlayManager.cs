/*
 * Coordinates help overlays. Layouts and overlay keys are pushed and popped, and keys are
 * registered with overlay images. HideOverlay and ToggleOverlay take no arguments, so they act on
 * whatever is current; HelpAvailable and its change event report whether help can be shown.
 */
using System;
using System.Collections.Generic;
using MelreNex.US.Events;

namespace MelreNex.US.HelpOverlays
{
	public interface IHelpOverlayManager
    {
        bool PushCurrentHelpOverlay(IHelpOverlayLayout helpOverlayLayout);
        void PopCurrentHelpOverlay();

        void RegisterHelpOverlayLayoutDefinition(string key, int overlayLayoutImage);
        IEnumerable<string> RegisteredHelpOverlayLayoutDefinitions { get; }


        void HideOverlay();
        void ToggleOverlay();

        void PushCurrentHelpOverlayKey(string key);
        void PopCurrentHelpOverlayKey(string key);

        bool HelpAvailable { get; }

        event EventHandler<EventArgs<bool>> HelpAvailableChanged;

        OverlayState State { get; }
	}

    public enum OverlayItemLocation
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }

    /// <summary>
    /// Hiding is 0, so a default OverlayState reads as Hiding.
    /// </summary>
    public enum OverlayState
    {
        Hiding,
        Showing,
    }
}
