/*
 * Sparse explicit codes that must stay distinct, because equal values would make two members
 * compare equal.
 */
namespace MelreNex.Core.US.Enums
{
	public enum RequestCode
	{
		StartWork = 1,
		TakeSnapshot = 7,
		AddNote = 10,
		EditNotes = 11,
		ChangeVehicle = 12,
		Login = 13,
		Logout = 14,
		SnapshotSummary = 22,
		SnapshotEmail = 23,
		DownloadPdfViewer = 24,
		VehicleInspectionForm = 25,
		VehicleInspectionEditNotes = 26,
		AddWorkDayInfo = 27,
		PilotFeedback = 30
	}
}
