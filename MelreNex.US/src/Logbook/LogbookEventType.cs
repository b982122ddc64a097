/*
 * Every logbook event kind, most with a display text. Members number from 0 in order, so
 * StartWorkDay is 0 and Certified is 14. The last four are aliases: OnDuty equals Work (2),
 * Driving equals Drive (3), SleeperBed equals Rest (4) and OffDuty equals FinishWork (5).
 */
using MelreNex.US.Base;

namespace MelreNex.US.Logbook
{
    public enum LogbookEventType
    {
        [Description("Start work day")] 
        StartWorkDay,
        [Description("Start work")] 
        StartWork,
        [Description("ON")] 
        Work,
        [Description("D")] 
        Drive,
        [Description("SB")] 
        Rest,
        [Description("OFF")] 
        FinishWork,
        [Description("Change vehicle")] 
        ChangeVehicle,
        [Description("Snapshot")] 
        Snapshot,
        [Description("Login")] 
        Login,
        [Description("Logout")] 
        Logout,
        [Description("Violation")] 
        Violation,
        [Description("Start Rest")]
        StartRest,
        [Description("Snapshot Email")]
        SnapshotEmail,
        [Description("Change Duty Period")] 
        ChangeDutyPeriod,
        [Description("Certified")]
        Certified,
        /// <summary>
        /// YardMove (15) onward carry no Description; inserting a member anywhere but after
        /// SelectPersonalConveyance renumbers every later one.
        /// </summary>
        YardMove,
        Personal,
        Adverse,
        Adjust,
        Status,
        // The kinds of row that the Android day view lists.
        DrivingEnded,
        OffEnded,
        OnEnded,
        FormalOffDutyNew,
        OffDutyNew,
        ViolationNew,
        ConnectedPowerNew,
        SleeperBerthNew,
        DisconnectedPowerNew,
        IginitionOn,
        IginitionOff,
        OnDutyPreviousLogout,
        DrivingPreviousLogout,
        SelectYardMove,
        SelectPersonalConveyance,
        /// <summary>
        /// An alias shares its target's number, so turning that number back into a name can yield
        /// either spelling.
        /// </summary>
        [Description("ON")]
        OnDuty = Work,
        [Description("D")]
        Driving = Drive,
        [Description("SB")]
        SleeperBed = Rest,
        [Description("OFF")]
        OffDuty = FinishWork
    }
}
