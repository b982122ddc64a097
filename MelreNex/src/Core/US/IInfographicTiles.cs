/*
 * Write-only properties that a view implements so other code can turn each infographic tile on or
 * off and set its text. There are no getters, so callers cannot read back what they set.
 */
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US
{
	public interface IInfographicTiles
	{
		bool ShowInfographicDriveTimeRemaining { set; }
		string InfographicDriveTimeRemainingValue { set; }

		bool ShowInfographicDriveWarning { set; }

		bool ShowInfographicDutyRemaining { set; }
		string InfographicDutyRemainingValue { set; }

		bool ShowInfographicReadyForNewPeriod { set; }

		bool ShowInfographicResetDrivingLimit { set; }

		/// <summary>
		/// Restart has a label here, but its Show flag is set separately at the end of the list.
		/// </summary>
		string InfographicRestartLabel { set; }

		bool ShowInfographicRestedFor { set; }
		string InfographicRestedForValue { set; }

		bool ShowInfographicRestRecommended { set; }
		string InfographicRestRecommendedValue { set; }

		bool ShowInfographicRestSatisfied { set; }
		string InfographicRestSatisfiedLabel { set; }

		bool ShowInfographicSplitSleeper { set; }

		bool ShowInfographicSuggestedEndTime { set; }
		string InfographicSuggestedEndTimeDateValue { set; }
		string InfographicSuggestedEndTimeTimeValue { set; }

		bool ShowInfographicTimeOnDuty { set; }
		string InfographicTimeOnDutyValue { set; }

		bool ShowInfographicRestart { set; }
	}
}
