/*
 * Kinds of device. Unknown has value 0, so it is the enum's default.
 */
namespace MelreNex.US.Device
{
    public enum DeviceType
    {
        Unknown,
        Tablet,
        Phone
    }
}
