/*
 * Severe is 0, so an unset field reads as Severe, not None (-1).
 */
namespace MelreNex.Core.US.Enums
{
	public enum OverworkWarningType
	{
		None = -1,
		Severe = 0,
		High = 300,
		Medium = 600,
		Lower = 900,
		Low = 1800
	}
}
