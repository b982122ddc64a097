using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.US.Events;

namespace MelreNex.US.HelpOverlays
{
    /// <summary>
    /// Keeps the layouts that can show an overlay and the keys of the screens shown, each as a
    /// stack; help is available when a layout is current and the current key has a registered
    /// overlay image.
    /// </summary>
    public class HelpOverlayManager : IHelpOverlayManager
    {
        private readonly Dictionary<string, int> _definitions = new Dictionary<string, int>();
        private readonly List<IHelpOverlayLayout> _layouts = new List<IHelpOverlayLayout>();
        private readonly List<string> _keys = new List<string>();
        private bool _helpAvailable;

        public event EventHandler<EventArgs<bool>> HelpAvailableChanged;

        public IEnumerable<string> RegisteredHelpOverlayLayoutDefinitions => _definitions.Keys;

        public bool HelpAvailable => _helpAvailable;

        public OverlayState State { get; private set; }

        private IHelpOverlayLayout CurrentLayout => _layouts.LastOrDefault();

        private string CurrentKey => _keys.LastOrDefault();

        /// <summary>
        /// A null layout, or the one already current, is refused.
        /// </summary>
        public bool PushCurrentHelpOverlay(IHelpOverlayLayout helpOverlayLayout)
        {
            if (helpOverlayLayout == null || helpOverlayLayout == CurrentLayout)
            {
                return false;
            }
            helpOverlayLayout.OverlayStateChanged += OnOverlayStateChanged;
            helpOverlayLayout.OverlayHidden += OnOverlayHidden;
            _layouts.Add(helpOverlayLayout);
            UpdateHelpAvailable();
            return true;
        }

        /// <summary>
        /// The current layout's overlay is hidden before it is removed.
        /// </summary>
        public void PopCurrentHelpOverlay()
        {
            var layout = CurrentLayout;
            if (layout == null)
            {
                return;
            }
            HideOverlay();
            layout.OverlayStateChanged -= OnOverlayStateChanged;
            layout.OverlayHidden -= OnOverlayHidden;
            _layouts.RemoveAt(_layouts.Count - 1);
            UpdateHelpAvailable();
        }

        /// <summary>
        /// Registering a key again replaces its image.
        /// </summary>
        public void RegisterHelpOverlayLayoutDefinition(string key, int overlayLayoutImage)
        {
            _definitions[key] = overlayLayoutImage;
            UpdateHelpAvailable();
        }

        public void HideOverlay()
        {
            CurrentLayout?.HideOverlay();
            State = OverlayState.Hiding;
        }

        /// <summary>
        /// Shows or hides the current key's overlay on the current layout; does nothing when no
        /// help is available.
        /// </summary>
        public void ToggleOverlay()
        {
            if (!HelpAvailable)
            {
                return;
            }
            State = CurrentLayout.ToggleOverlay(CurrentKey, _definitions[CurrentKey]);
        }

        public void PushCurrentHelpOverlayKey(string key)
        {
            _keys.Add(key);
            UpdateHelpAvailable();
        }

        /// <summary>
        /// Removes the latest push of this key; a key that was not pushed is ignored.
        /// </summary>
        public void PopCurrentHelpOverlayKey(string key)
        {
            var index = _keys.LastIndexOf(key);
            if (index < 0)
            {
                return;
            }
            if (index == _keys.Count - 1)
            {
                HideOverlay();
            }
            _keys.RemoveAt(index);
            UpdateHelpAvailable();
        }

        private void OnOverlayStateChanged(object sender, EventArgs<OverlayState> e)
        {
            if (sender == CurrentLayout)
            {
                State = e.Value;
            }
        }

        private void OnOverlayHidden(object sender, EventArgs e)
        {
            if (sender == CurrentLayout)
            {
                State = OverlayState.Hiding;
            }
        }

        private void UpdateHelpAvailable()
        {
            var available = CurrentLayout != null && CurrentKey != null && _definitions.ContainsKey(CurrentKey);
            if (available == _helpAvailable)
            {
                return;
            }
            _helpAvailable = available;
            HelpAvailableChanged?.Invoke(this, new EventArgs<bool>(available));
        }
    }
}
