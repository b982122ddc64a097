using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using MelreNex.US.Events;
using MelreNex.US.HelpOverlays;
using MvvmCross.Platform;

namespace MelreNex.Android.US.HelpOverlay
{
    /// <summary>
    /// Shows a screen's help overlays over its content: the overlay image of the key that the help
    /// overlay manager toggles; a tap on it hides it. The first time a screen shows, each of its
    /// overlays is shown once, one after the other.
    /// </summary>
    public class HelpOverlayLayout : IHelpOverlayLayout
    {
        private const string ShownOverlaysPreferences = "HelpOverlaysShown";
        private readonly Activity _activity;
        private readonly ViewGroup _container;
        private readonly Queue<string> _keys;
        private View _overlay;
        private string _overlayKey;

        public event EventHandler<EventArgs<OverlayState>> OverlayStateChanged;
        public event EventHandler OverlayHidden;

        private HelpOverlayLayout(Activity activity, ViewGroup container, IEnumerable<string> keys)
        {
            _activity = activity;
            _container = container;
            _keys = new Queue<string>(keys);
            OverlayHidden += (s, e) => ShowNext();
        }

        /// <summary>
        /// Makes the screen's layout the current one and its keys the current keys, the last of
        /// them current once the first showing is over.
        /// </summary>
        public static HelpOverlayLayout Enter(Activity activity, ViewGroup container, params string[] keys)
        {
            var layout = new HelpOverlayLayout(activity, container, keys);
            Mvx.Resolve<IHelpOverlayManager>().PushCurrentHelpOverlay(layout);
            layout.ShowNext();
            return layout;
        }

        public void Leave(params string[] keys)
        {
            var manager = Mvx.Resolve<IHelpOverlayManager>();
            foreach (var key in keys)
            {
                manager.PopCurrentHelpOverlayKey(key);
            }
            manager.PopCurrentHelpOverlay();
        }

        private void ShowNext()
        {
            var manager = Mvx.Resolve<IHelpOverlayManager>();
            var shown = _activity.GetSharedPreferences(ShownOverlaysPreferences, FileCreationMode.Private);
            while (_keys.Count > 0)
            {
                var key = _keys.Dequeue();
                manager.PushCurrentHelpOverlayKey(key);
                if (!shown.GetBoolean(key, false))
                {
                    shown.Edit().PutBoolean(key, true).Apply();
                    manager.ToggleOverlay();
                    return;
                }
            }
        }

        public OverlayState ToggleOverlay(string overlayKey, int overlayLayoutImage)
        {
            var wasShowing = _overlay != null && _overlayKey == overlayKey;
            HideOverlay();
            if (wasShowing)
            {
                return OverlayState.Hiding;
            }

            _overlayKey = overlayKey;
            _overlay = _activity.LayoutInflater.Inflate(overlayLayoutImage, _container, false);
            _overlay.Click += (s, e) => HideOverlay();
            _container.AddView(_overlay);
            OverlayStateChanged?.Invoke(this, new EventArgs<OverlayState>(OverlayState.Showing));
            return OverlayState.Showing;
        }

        public bool HideOverlay()
        {
            if (_overlay == null)
            {
                return false;
            }

            _container.RemoveView(_overlay);
            _overlay = null;
            OverlayHidden?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
