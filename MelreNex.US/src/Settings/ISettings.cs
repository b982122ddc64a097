/*
 * Country code and a settable TardisDateTime with a read-only default.
 */
namespace MelreNex.US.Settings
{
    public interface ISettings
    {
        string CountryCode { get; set; }
        string TardisDateTime { get; set; }
        string DefaultTardisDateTime { get; }
    }
}
