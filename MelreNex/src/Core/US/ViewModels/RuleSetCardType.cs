/*
 * Lists rule-set card kinds and whether card items edit or switch.
 */
namespace MelreNex.Core.US.ViewModels
{
    public enum RuleSetCardType
    {
        Baseline,
        Exemption,
        DutyPeriod
    }

    public enum RuleSetCardItemEditMode
    {
        Edit,
        Switch
    }
}
