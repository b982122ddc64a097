/*
 * Value types for preferences; Float is 0.
 */
namespace MelreNex.US.UITestBackdoors
{
    public enum PreferenceType
    {
        Float,
        Long,
        String,
        Boolean,
        Int
    }
}
