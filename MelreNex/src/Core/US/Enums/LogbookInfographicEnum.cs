/*
 * Infographic tile kinds numbered 0 to 11; every member except DriveWindowRemaining has a Show
 * flag in IInfographicTiles.
 */
namespace MelreNex.Core.US.Enums
{
	public enum LogbookInfographicEnum
	{
		RestSatisfied = 0,
		Restart = 1,
		RestedFor = 2,
		RestRecommended = 3,
		DriveTimeRemaining = 4,
		DriveWindowRemaining = 5,
		SuggestedEndTime = 6,
		DutyRemaining = 7,
		DriveWarning = 8,
		SplitSleeper = 9,
		ResetDrivingLimit = 10,
		ReadyForNewPeriod = 11
	}
}
