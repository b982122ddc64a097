/*
 * Country codes; Us is 1, so a zeroed field matches no member.
 */
namespace MelreNex.Core.US.Enums
{
	public enum CountryCode
	{
		Us = 1
	}
}
