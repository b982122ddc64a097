/*
 * Break kinds; WorkDayLimitBreak is 2, although it is declared before WorkDayBreak, which is 1.
 */
namespace MelreNex.Core.US.Enums
{
	public enum LogbookBreakType
	{
		WorkPeriodBreak = 0,
		WorkDayLimitBreak = 2,
		WorkDayBreak = 1,
		StandardBreak = 3,
		EndOfPeriodOffDuty = 4,
		EndOfDayOffDuty = 5,
		EndOfDrivingOffDuty = 6,
		StandardOffDuty = 7,
		Unknown = 8
	}
}
