/*
 * Reasons a manual entry fails validation, numbered 1 to 3.
 */
namespace MelreNex.Core.US.Enums
{
	public enum ManualEntryValidationErrorType
	{
		TwoAdjacentEntriesCannotBeTheSame = 1,
		UnknownError = 2,
		CannotEditEntriesAcrossPeriodsOrAdjustPeriods = 3
	}
}
