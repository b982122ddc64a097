/*
 * Converts a LogbookSnapshotType to its string name.
 */
namespace MelreNex.Core.US.Enums
{
    public static class LogbookSnapshotTypeExtensions
    {
        public static string ToStringValue(this LogbookSnapshotType snapshotType)
        {
            switch (snapshotType)
            {
                case LogbookSnapshotType.CERTIFIED_DAY:
                    return "CERTIFIED_DAY";
                // The default label shares the ROADSIDE branch, so any value other than
                // CERTIFIED_DAY yields "ROADSIDE".
                default:
                case LogbookSnapshotType.ROADSIDE:
                    return "ROADSIDE";
            }
        }
    }
}
