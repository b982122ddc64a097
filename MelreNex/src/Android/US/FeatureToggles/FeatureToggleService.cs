/*
 * Answers the shared code's feature queries for this build. All six toggles return a constant
 * true, so every feature listed here is always on.
 */
using MelreNex.US.FeatureToggle;

namespace MelreNex.Android.US.FeatureToggles
{
	/// <summary>
	/// The features this build of the app offers.
	/// </summary>
	public class FeatureToggleService : IFeatureToggleService
	{
		public bool DemoDriverSupported { get { return true; } }
		public bool SixteenHourExemptionEnabled { get { return true; } }
		public bool ShortHaulExemptionEnabled { get { return true; } }
		public bool BaselineExemptionSelectionEnabled { get { return true; } }
		public bool ExemptionSelectionEnabled { get { return true; } }
		public bool ViolationRemarksEnabled { get { return true; } }
	}
}
