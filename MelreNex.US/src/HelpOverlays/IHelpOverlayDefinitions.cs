namespace MelreNex.US.HelpOverlays
{
    /// <summary>
    /// The platform's set of overlay layouts, registered with the help overlay manager when built.
    /// </summary>
    public interface IHelpOverlayDefinitions
    {
    }
}
