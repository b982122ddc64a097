/*
 * Message states in rising order; 2 is skipped, so casting 2 gives an unnamed value.
 */
namespace MelreNex.Core.US.Enums
{
	public enum MessageStatus
	{
		Created = 0,
		Sending = 1,
		Received = 3,
		ReceivedByDepot = 4,
		Read = 5
	}
}
