/*
 * Analytics event and screen identifiers. Each SegmentEvent carries a Description text and a
 * TotalProperties count. The count ranges from 0 (TookCopy, AppLowMemory, ConnectivityChanged,
 * TimelineScreenImage) to 14 (LogbookSync). Members number from 0 in declaration order.
 */
using MelreNex.US.Base;

namespace MelreNex.US.Segment
{
    public enum SegmentEvent
    {
        [Description("General")]
        [TotalProperties(1)]
        General,
        /// <summary>
        /// RetrievedGps declares 11 properties, the second largest count after LogbookSync.
        /// </summary>
        [Description("Retrieved GPS")]
        [TotalProperties(11)]
        RetrievedGps,
        [Description("Changed Duty Status")]
        [TotalProperties(5)]
        DutyStatusChanged,
        [Description("Logged Out")] 
        [TotalProperties(1)]
        DriverLoggedOut,
        [Description("Logged In")] 
        [TotalProperties(1)]
        DriverLoggedIn,
        [Description("Edited An Entry")] 
        [TotalProperties(3)]
        DriverManualEntry,
        [Description("Updated HOS Rules")] 
        [TotalProperties(1)]
        UpdateHosRules,
        [Description("Submitted Inspection Checklist")] 
        [TotalProperties(5)]
        SubmittedInspectionChecklist,
        [Description("GMS Version Prompt Result")] 
        [TotalProperties(1)]
        GmsVersionPromptResult,
        [Description("Demo Driver Signed Up")] 
        [TotalProperties(2)]
        DemoDriverSignedUp,
        [Description("Demo Driver Requested More Information")] 
        [TotalProperties(2)]
        DemoDriverRequestedMoreInformation,
        [Description("Took Copy")] 
        [TotalProperties(0)]
        TookCopy,
        [Description("Demo Driver Reset")]
        [TotalProperties(2)] 
        DemoDriverReset,
        [Description("App Low Memory")] 
        [TotalProperties(0)]
        AppLowMemory,
        [Description("Sent Feedback")] 
        [TotalProperties(1)]
        SentFeedback,
        [Description("User Action")]
        [TotalProperties(1)]
        UserAction,
        [Description("Connectivity Changed")] 
        [TotalProperties(0)]
        ConnectivityChanged,
        [Description("Depot Call Made")]
        [TotalProperties(2)]
        DepotCallMade,
        [Description("Logbook Sync")]
        [TotalProperties(14)]
        LogbookSync,
        /// <summary>
        /// Has a namesake in TimerTypeEnum; the two enums are separate types with unrelated
        /// numbers.
        /// </summary>
        [Description("Show Change Duty Status")] 
        [TotalProperties(2)]
        ShowChangeDutyStatus,
        [Description("Manual Logbook Sync")]
        [TotalProperties(1)]
        ManualLogbookSync,

        /// <summary>
        /// TimelineScreenImage is 21, the last numbered member; adding members after it keeps all
        /// earlier numbers.
        /// </summary>
        [Description("Timeline Screen Image")]
        [TotalProperties(0)]
        TimelineScreenImage,

        /// <summary>
        /// An alias of GmsVersionPromptResult, number 8, with no attributes of its own. Code that
        /// finds the field by the name ToString gives may land on either member, and so may see no
        /// Description or count.
        /// </summary>
        IsGmsUpdateRequiredDialog = GmsVersionPromptResult,
    }

    /// <summary>
    /// Screen names, also numbered from 0: Landing is 0 and LogbookDayViewNoteEdit is 19.
    /// </summary>
    public enum SegmentScreen
    {
        Landing,
        LogbookMain,
        Day,
        EightDay,
        CertifyEntries,
        ChangeDutyStatus,
        ManualEdits,
        Hos,
        Dac,
        SnapshotSummary,
        SnapshotEmail,
        VehicleInspection,
        NewVehicleInspection,
        Feedback,
        Help,
        TermsAndConditions,
        TermsAndConditionsAssociateDevice,
        ChangeVehicle,
        HelpOverlay,
        LogbookDayViewNoteEdit
    }
}
