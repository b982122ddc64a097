/*
 * User-facing text read by property: sign-up validation errors, demo-driver dialogs,
 * request-more-information notices, hours-of-service ruleset dialogs and card titles, button
 * captions, duty-state labels and progress messages. Every member is get-only, so callers can read
 * the strings but not replace them.
 */
namespace MelreNex.US.ResourceLookup
{
    public interface IStringResources
    {
        /// <summary>
        /// Sign-up validation errors start here; the cell number and zip code messages appear a few
        /// members later.
        /// </summary>
        string SignUpEmptyFirstNameErrorMessage { get; }
        string SignUpEmptyLastNameErrorMessage { get; }
        string SignUpInvalidEmailErrorMessage { get;}
        string DemoDriverTermsAndConditionsDialogTitle { get;}
        string DemoDriverTermsAndConditionsDialogMessage { get; }
        string SignUpEmptyCellNumberErrorMessage { get;}
        string SignUpEmptyZipCodeErrorMessage { get; }
        string RequestMoreInformationSentTitle { get;}
        string RequestMoreInformationSentMessage { get; }
        string RequestMoreInformationOffLineToBeSentLaterTitle { get; }
        string RequestMoreInformationOffLineToBeSentLaterMessage { get; }
        string SigningUpMessage { get; }
        string SendingRequestMessage { get; }
        string DemoDriverSnapshotDialogTitle { get; }
        string DemoDriverSnapshotDialogMessage { get; }
        string SnapshotDialogTitle { get; }
        string SnapshotDialogMessage { get; }
        string DisabledDemoFeatureDialogTitle { get; }
        string DisabledDemoFeatureDialogMessage { get; }
        string RequestInformationButtonText { get; }
        /// <summary>
        /// Hours-of-service texts: ruleset download failure, rolling limit, card titles, and
        /// prompts for a new baseline, exemption or duty period.
        /// </summary>
        string HOSFailedRulesetDownloadTitle { get; }
        string HOSFailedRulesetDownloadDescription { get; }
        string HOSRollingLimit { get; }
        string HOSBaselineCardTitle { get; }
        string HOSExemptionCardTitle { get; }
        string HOSDutyPeriodCardTitle { get; }
        string HOSNothingSelected { get; }
        string HOSNoRuleSelectedDialogTitle { get; }
        string HOSNoRuleSelectedDialogDescription { get; }
        string HOSDepotPullFailedConfirmRulesDialogTitle { get; }
        string HOSDepotPullFailedConfirmRulesDialogDescription { get; }
        string HOSSelectNewBaseline { get; }
        string HOSSelectNewExemption { get; }
        string HOSSelectNewDutyPeriod { get; }
        /// <summary>
        /// Plain button and answer captions.
        /// </summary>
        string Ok { get; }
        string Remarks { get; }
        string Change { get; }
        string Retry { get;}
        string Close { get;}
        string Cancel { get; }
        string Yes { get; }
        string No { get; }
        /// <summary>
        /// The four duty-state labels pair with the ON, OFF, SB and D descriptions on
        /// LogbookEventType.
        /// </summary>
        string DriverStateON { get; }
        string DriverStateOFF { get; }
        string DriverStateSB { get; }
        string DriverStateD { get; }
        /// <summary>
        /// Progress messages for the logbook and main screens; the members after them cover demo
        /// reset, subtitles, total hours and database migration.
        /// </summary>
        string LogbookProgressDialogMessage { get; }
        string MainscreenProgressDialogMessage { get; }
        string ResetDemoTitle { get; }
        string ResetDemoMessage { get; }
        string AppSubtitle { get; }
        string DemoAppSubtitle { get; }
        string TotalHoursLabel { get; }
        string DatabaseMigrationMessage { get; }
    }
}
