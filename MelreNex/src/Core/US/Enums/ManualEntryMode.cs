/*
 * Manual edit kinds numbered 1 to 8, so the default value 0 names none of them.
 */
namespace MelreNex.Core.US.Enums
{
	public enum ManualEntryMode
	{
		Edit = 1,
		Add = 2,
		Notes = 3,
		AutoNote = 4,
		AutoAttributes = 5,
		AutoRemove = 6,
		AutoAdd = 7,
		Remove = 8
	}
}
