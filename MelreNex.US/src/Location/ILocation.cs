/*
 * A position fix: coordinates, time, accuracy, speed and provider, plus a resolved and a manually
 * entered location text.
 */
namespace MelreNex.US.Location
{
    public interface ILocation
    {
        long Time { get; set; }
        double Longitude { get; set; }
        double Latitude { get; set; }
        string LocationText { get; set; }
        string ManualLocationText { get; set; }
        float Accuracy { get; set; }
        float Speed { get; set; }
        string Provider { get; set; }
    }
}
