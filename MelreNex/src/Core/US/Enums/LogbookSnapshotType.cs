/*
 * Snapshot kinds use the values 0 and 2, so casting 1 gives an unnamed value.
 */
namespace MelreNex.Core.US.Enums
{
	public enum LogbookSnapshotType
	{
		ROADSIDE = 0,
		CERTIFIED_DAY = 2
	}
}
