using MelreNex.US.HelpOverlays;

namespace MelreNex.Android.US.HelpOverlay
{
    /// <summary>
    /// Many of the Help Overlays use a set of common generic components (back, foward buttons). This specifies what layouts contain what views
    /// </summary>
    public class HelpOverlayDefinitions : IHelpOverlayDefinitions
    {
        /// <summary>
        /// Keys must match exactly what callers pass when showing an overlay.
        /// </summary>
        public const string LogbookHelpOverlayKey = "LogBook";
        public const string EightDayRollingViewOverlayKey = "EightDayRollingView";
        public const string DayViewOverlayKey = "DayView";

        /// <summary>
        /// Registration happens as a side effect of construction, so the keys are only known once
        /// an instance is built.
        /// </summary>
        public HelpOverlayDefinitions(
            IHelpOverlayManager helpOverlayManager)
        {
            helpOverlayManager.RegisterHelpOverlayLayoutDefinition(LogbookHelpOverlayKey, Resource.Layout.HelpOverlayLogBook);
            helpOverlayManager.RegisterHelpOverlayLayoutDefinition(EightDayRollingViewOverlayKey, Resource.Layout.HelpOverlayEightDayRolling);
            helpOverlayManager.RegisterHelpOverlayLayoutDefinition(DayViewOverlayKey, Resource.Layout.HelpOverlayDayView);
        }
    }
}
