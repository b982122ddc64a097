/*
 * Read-only switches that callers query to decide whether demo drivers, the listed exemptions,
 * exemption selection and violation remarks are available.
 */
namespace MelreNex.US.FeatureToggle
{
    public interface IFeatureToggleService
    {
        bool DemoDriverSupported { get; }
        bool SixteenHourExemptionEnabled { get; }
        bool ShortHaulExemptionEnabled { get; }
        bool BaselineExemptionSelectionEnabled { get; }
        bool ExemptionSelectionEnabled { get; }
        bool ViolationRemarksEnabled { get; }
    }
}
