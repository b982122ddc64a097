/*
 * Seven colours numbered from 1, so the default value 0 names no colour.
 */
namespace MelreNex.Core.US.Enums
{
	public enum ColorEnum
	{
		Red = 1,
		Green = 2,
		Orange = 3,
		White = 4,
		Black = 5,
		Blue = 6,
		Gray = 7
	}
}
