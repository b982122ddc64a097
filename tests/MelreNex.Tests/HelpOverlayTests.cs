/*
 * Registers the "DayView" key with resource id 42 and pushes a fake layout. An unknown key leaves
 * help unavailable, while the registered key makes it available. Toggling then asks the layout to
 * show that key's overlay, and popping the key hides it again.
 */
using System.Collections.Generic;
using MelreNex.US.HelpOverlays;
using Xunit;

namespace MelreNex.Tests
{
    public class HelpOverlayTests
    {
        [Fact]
        public void HelpIsAvailableForARegisteredKeyOnACurrentLayoutAndTogglesItsImage()
        {
            var manager = new HelpOverlayManager();
            var changes = new List<bool>();
            manager.HelpAvailableChanged += (s, e) => changes.Add(e.Value);
            var layout = Fake<IHelpOverlayLayout>.Create(out var fake);
            fake.Returns["ToggleOverlay"] = OverlayState.Showing;
            manager.RegisterHelpOverlayLayoutDefinition("DayView", 42);

            Assert.True(manager.PushCurrentHelpOverlay(layout));
            // Pushing the layout that is already current returns false.
            Assert.False(manager.PushCurrentHelpOverlay(layout));
            manager.PushCurrentHelpOverlayKey("Unknown");
            Assert.False(manager.HelpAvailable);
            manager.PushCurrentHelpOverlayKey("DayView");
            manager.ToggleOverlay();

            Assert.Equal(OverlayState.Showing, manager.State);
            Assert.Contains(fake.Calls, c => c.Name == "ToggleOverlay" && (string)c.Args[0] == "DayView" && (int)c.Args[1] == 42);

            manager.PopCurrentHelpOverlayKey("DayView");
            Assert.Equal(OverlayState.Hiding, manager.State);
            Assert.Contains(fake.Calls, c => c.Name == "HideOverlay");
            // The event fired only twice: true when DayView was pushed and false when it was
            // popped; pushing "Unknown" while help was already unavailable raised nothing.
            Assert.Equal(new[] { true, false }, changes);
        }
    }
}
