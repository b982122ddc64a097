/*
 * Numbering starts at 3; DrivingWindow and DrivingWithoutRest follow as 7 and 8, and the rest are
 * aliases.
 */
namespace MelreNex.US.Logbook
{
	public enum LogbookViolationType
	{
		ExceededStandardTime = 3,
		ExceededDrivingTime = 4,
		ExceededOnDutyTime = 5,
		ExceededWeekDutyTime = 6,
		DrivingWindow,
		DrivingWithoutRest,
		STANDARD = ExceededStandardTime,
		DRIVING = ExceededDrivingTime,
		ON_DUTY = ExceededOnDutyTime,
		WEEK_DUTY = ExceededWeekDutyTime,
		Driving = ExceededDrivingTime,
		DutyPeriod = ExceededOnDutyTime
    }
}
