/*
 * Screen size, orientation, density, device kind and data connection, as reported by the device.
 */
namespace MelreNex.US.Device
{
    public enum Orientation
    {
        Landscape,
        Portrait
    }

    public interface IDeviceInfo
    {
        int Height { get; }
        int Width { get; }
        Orientation Orientation { get; }
        DeviceType DeviceType { get; }
        int ScreenDensity { get; }
        string DataConnection { get; }
    }
}
