using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Managers.Interfaces
{
    public interface ILogbookNextActionManager
    {
        /// <summary>
        /// Visibility of overwork warning progress wheel and more info dialog. 
        /// AutoPersonalConveyanceThenOverwork will automatically switch to PersonalConveyance when Overwork warning shows.
        /// PersonalConveyanceThenOverwork will filter out certain HOS rules based on time of day/current active status. Everything else will probabbly be filtered out.
        /// </summary>
        OverworkWarningType ActiveOverworkWarningType { get; set; }

        /// <summary>
        /// Works out the next action alert from the rule and the latest counter values.
        /// </summary>
        ProgressWheelAlertModel GetNextAction(LogbookRuleModel rule, CountersHaveBeenUpdatedMessage obj);
    }
}
