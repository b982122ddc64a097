/*
 * Sorts ManualEntryMode values into automatic and manual sets, and turns validation error types
 * into user-facing text.
 */
namespace MelreNex.Core.US.Enums
{
    public static class ManualEntryModeExtensions
    {
        /// <summary>
        /// True only for the four Auto modes. A mode in neither this list nor IsManual's returns
        /// false from both methods.
        /// </summary>
        public static bool IsAuto(this ManualEntryMode manualEntryMode)
        {
            return manualEntryMode == ManualEntryMode.AutoAttributes || manualEntryMode == ManualEntryMode.AutoAdd
                || manualEntryMode == ManualEntryMode.AutoNote || manualEntryMode == ManualEntryMode.AutoRemove;
        }

        public static bool IsManual(this ManualEntryMode manualEntryMode)
        {
            return manualEntryMode == ManualEntryMode.Edit || manualEntryMode == ManualEntryMode.Add
                || manualEntryMode == ManualEntryMode.Notes || manualEntryMode == ManualEntryMode.Remove;
        }
    }

    public static class ManualEntryValidationErrorTypeExtensions
    {
        public static string Readable(this ManualEntryValidationErrorType manualEntryValidationErrorType)
        {
            // Starts empty, so an error type without a case below returns an empty string rather
            // than null.
            string returnValue = "";
	        switch (manualEntryValidationErrorType) 
            {
                case ManualEntryValidationErrorType.TwoAdjacentEntriesCannotBeTheSame:

			        returnValue = "Two adjacent entries cannot be of the same type";
			        break;
             
                case ManualEntryValidationErrorType.UnknownError:
			        returnValue = "Unknown Error Occurred";
			        break;

                case ManualEntryValidationErrorType.CannotEditEntriesAcrossPeriodsOrAdjustPeriods:
			        returnValue = "Not permitted to adjust a 34 hour restart";
			        break;
            }
            return returnValue;
        }
    }
}
