/*
 * Whether something was made by a user (0, the default) or by the system.
 */
namespace MelreNex.Core.US.Enums
{
	public enum GeneratorTypeEnum
	{
		USER = 0,
		SYSTEM = 1
	}
}
