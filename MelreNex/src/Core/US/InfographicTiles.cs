/*
 * A plain property bag implementing IInfographicTiles with no logic of its own: each Show flag
 * decides whether a tile appears, and the string beside it carries text that is already formatted,
 * so nothing here checks that a shown tile has a value.
 */
namespace MelreNex.Core.US
{
	/// <summary>
	/// The summary tiles of a duty-status change as InfographicsMapper sets them: which tiles
	/// show, and their value texts.
	/// </summary>
	public class InfographicTiles : IInfographicTiles
	{
		public bool ShowInfographicDriveTimeRemaining { get; set; }
		public string InfographicDriveTimeRemainingValue { get; set; }

		/// <summary>
		/// Flag-only tiles such as this one have no text property to fill.
		/// </summary>
		public bool ShowInfographicDriveWarning { get; set; }

		public bool ShowInfographicDutyRemaining { get; set; }
		public string InfographicDutyRemainingValue { get; set; }

		public bool ShowInfographicReadyForNewPeriod { get; set; }

		public bool ShowInfographicResetDrivingLimit { get; set; }

		public string InfographicRestartLabel { get; set; }

		public bool ShowInfographicRestedFor { get; set; }
		public string InfographicRestedForValue { get; set; }

		public bool ShowInfographicRestRecommended { get; set; }
		public string InfographicRestRecommendedValue { get; set; }

		public bool ShowInfographicRestSatisfied { get; set; }
		public string InfographicRestSatisfiedLabel { get; set; }

		public bool ShowInfographicSplitSleeper { get; set; }

		public bool ShowInfographicSuggestedEndTime { get; set; }
		/// <summary>
		/// The suggested end time is kept as separate date and time strings, so each part can be
		/// set on its own.
		/// </summary>
		public string InfographicSuggestedEndTimeDateValue { get; set; }
		public string InfographicSuggestedEndTimeTimeValue { get; set; }

		public bool ShowInfographicTimeOnDuty { get; set; }
		public string InfographicTimeOnDutyValue { get; set; }

		public bool ShowInfographicRestart { get; set; }
	}
}
