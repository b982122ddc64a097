/*
 * Inspection send states numbered 0 to 5 in order; inserting a member renumbers every later one.
 */
namespace MelreNex.Core.US.Enums
{
	public enum InspectionSendingStatus
	{
		New,
		Updated,
		Sending_New,
		Sending_Updated,
		Received,
		ReceivedByDepot
	}
}
