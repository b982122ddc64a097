/*
 * Gives shared code the texts it asks for through IStringResources, each as a read-only property
 * that looks up an Android string resource every time it is read. Every lookup goes through the
 * private Get helper and Application.Context, the process-wide context. A property therefore works
 * with no screen open and keeps no state, and because nothing is cached, each read returns the
 * text for the device's language at that moment.
 */
using Android.App;
using MelreNex.US.ResourceLookup;

namespace MelreNex.Android.US.ResourceLookup
{
	/// <summary>
	/// The shared code's texts, read from the app's string resources.
	/// </summary>
	public class StringResources : IStringResources
	{
		/// <summary>
		/// GetString throws Resources.NotFoundException for an id with no string behind it instead
		/// of returning null, so a bad id fails on the first read of its property, not at startup.
		/// </summary>
		private static string Get(int id)
		{
			return Application.Context.GetString(id);
		}

		/// <summary>
		/// Property names match resource names one to one. A member added to IStringResources needs
		/// its own string resource and a getter like these.
		/// </summary>
		public string SignUpEmptyFirstNameErrorMessage { get { return Get(Resource.String.SignUpEmptyFirstNameErrorMessage); } }
		public string SignUpEmptyLastNameErrorMessage { get { return Get(Resource.String.SignUpEmptyLastNameErrorMessage); } }
		public string SignUpInvalidEmailErrorMessage { get { return Get(Resource.String.SignUpInvalidEmailErrorMessage); } }
		/// <summary>
		/// The title and message of a dialog are separate properties, so a dialog that shows both
		/// does two lookups.
		/// </summary>
		public string DemoDriverTermsAndConditionsDialogTitle { get { return Get(Resource.String.DemoDriverTermsAndConditionsDialogTitle); } }
		public string DemoDriverTermsAndConditionsDialogMessage { get { return Get(Resource.String.DemoDriverTermsAndConditionsDialogMessage); } }
		public string SignUpEmptyCellNumberErrorMessage { get { return Get(Resource.String.SignUpEmptyCellNumberErrorMessage); } }
		public string SignUpEmptyZipCodeErrorMessage { get { return Get(Resource.String.SignUpEmptyZipCodeErrorMessage); } }
		public string RequestMoreInformationSentTitle { get { return Get(Resource.String.RequestMoreInformationSentTitle); } }
		public string RequestMoreInformationSentMessage { get { return Get(Resource.String.RequestMoreInformationSentMessage); } }
		public string RequestMoreInformationOffLineToBeSentLaterTitle { get { return Get(Resource.String.RequestMoreInformationOffLineToBeSentLaterTitle); } }
		public string RequestMoreInformationOffLineToBeSentLaterMessage { get { return Get(Resource.String.RequestMoreInformationOffLineToBeSentLaterMessage); } }
		public string SigningUpMessage { get { return Get(Resource.String.SigningUpMessage); } }
		public string SendingRequestMessage { get { return Get(Resource.String.SendingRequestMessage); } }
		public string DemoDriverSnapshotDialogTitle { get { return Get(Resource.String.DemoDriverSnapshotDialogTitle); } }
		public string DemoDriverSnapshotDialogMessage { get { return Get(Resource.String.DemoDriverSnapshotDialogMessage); } }
		public string SnapshotDialogTitle { get { return Get(Resource.String.SnapshotDialogTitle); } }
		public string SnapshotDialogMessage { get { return Get(Resource.String.SnapshotDialogMessage); } }
		public string DisabledDemoFeatureDialogTitle { get { return Get(Resource.String.DisabledDemoFeatureDialogTitle); } }
		public string DisabledDemoFeatureDialogMessage { get { return Get(Resource.String.DisabledDemoFeatureDialogMessage); } }
		public string RequestInformationButtonText { get { return Get(Resource.String.RequestInformationButtonText); } }
		/// <summary>
		/// The HOS texts are kept under their own names here, not expanded, and follow the same
		/// lookup as every other property.
		/// </summary>
		public string HOSFailedRulesetDownloadTitle { get { return Get(Resource.String.HOSFailedRulesetDownloadTitle); } }
		public string HOSFailedRulesetDownloadDescription { get { return Get(Resource.String.HOSFailedRulesetDownloadDescription); } }
		public string HOSRollingLimit { get { return Get(Resource.String.HOSRollingLimit); } }
		public string HOSBaselineCardTitle { get { return Get(Resource.String.HOSBaselineCardTitle); } }
		public string HOSExemptionCardTitle { get { return Get(Resource.String.HOSExemptionCardTitle); } }
		public string HOSDutyPeriodCardTitle { get { return Get(Resource.String.HOSDutyPeriodCardTitle); } }
		public string HOSNothingSelected { get { return Get(Resource.String.HOSNothingSelected); } }
		public string HOSNoRuleSelectedDialogTitle { get { return Get(Resource.String.HOSNoRuleSelectedDialogTitle); } }
		public string HOSNoRuleSelectedDialogDescription { get { return Get(Resource.String.HOSNoRuleSelectedDialogDescription); } }
		public string HOSDepotPullFailedConfirmRulesDialogTitle { get { return Get(Resource.String.HOSDepotPullFailedConfirmRulesDialogTitle); } }
		public string HOSDepotPullFailedConfirmRulesDialogDescription { get { return Get(Resource.String.HOSDepotPullFailedConfirmRulesDialogDescription); } }
		public string HOSSelectNewBaseline { get { return Get(Resource.String.HOSSelectNewBaseline); } }
		public string HOSSelectNewExemption { get { return Get(Resource.String.HOSSelectNewExemption); } }
		public string HOSSelectNewDutyPeriod { get { return Get(Resource.String.HOSSelectNewDutyPeriod); } }
		/// <summary>
		/// These button labels use the same resource ids as the rest of the app, so Cancel here is
		/// the label LoginTask puts on its dialog.
		/// </summary>
		public string Ok { get { return Get(Resource.String.Ok); } }
		public string Remarks { get { return Get(Resource.String.Remarks); } }
		public string Change { get { return Get(Resource.String.Change); } }
		public string Retry { get { return Get(Resource.String.Retry); } }
		public string Close { get { return Get(Resource.String.Close); } }
		public string Cancel { get { return Get(Resource.String.Cancel); } }
		public string Yes { get { return Get(Resource.String.Yes); } }
		public string No { get { return Get(Resource.String.No); } }
		/// <summary>
		/// One label for each driver state named by the suffix ON, OFF, SB or D.
		/// </summary>
		public string DriverStateON { get { return Get(Resource.String.DriverStateON); } }
		public string DriverStateOFF { get { return Get(Resource.String.DriverStateOFF); } }
		public string DriverStateSB { get { return Get(Resource.String.DriverStateSB); } }
		public string DriverStateD { get { return Get(Resource.String.DriverStateD); } }
		public string LogbookProgressDialogMessage { get { return Get(Resource.String.LogbookProgressDialogMessage); } }
		public string MainscreenProgressDialogMessage { get { return Get(Resource.String.MainscreenProgressDialogMessage); } }
		public string ResetDemoTitle { get { return Get(Resource.String.ResetDemoTitle); } }
		public string ResetDemoMessage { get { return Get(Resource.String.ResetDemoMessage); } }
		/// <summary>
		/// The two subtitles are separate texts. This class does not choose between them: the
		/// caller decides which one shows.
		/// </summary>
		public string AppSubtitle { get { return Get(Resource.String.AppSubtitle); } }
		public string DemoAppSubtitle { get { return Get(Resource.String.DemoAppSubtitle); } }
		public string TotalHoursLabel { get { return Get(Resource.String.TotalHoursLabel); } }
		/// <summary>
		/// As with every property, a missing resource surfaces only when this getter is read.
		/// </summary>
		public string DatabaseMigrationMessage { get { return Get(Resource.String.DatabaseMigrationMessage); } }
	}
}
