/*
 * Duty statuses a logbook entry can carry; each ...Status name is an alias sharing the same
 * numeric value.
 */
namespace MelreNex.Core.Rules.Contract
{
    public enum LogbookEntryEventType
    {
        Unknown = 0,
        OffDuty = 1,
        SleeperBerth = 2,
        OnDuty = 3,
        Drive = 4,
        NoEvent = Unknown,
        OffDutyStatus = OffDuty,
        SleeperberthStatus = SleeperBerth,
        OnDutyStatus = OnDuty,
        DrivingStatus = Drive
    }
}
