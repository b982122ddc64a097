/*
 * Maps each ColorEnum value to a hex RGB string; for example, Gray gives "#868787". Any value
 * without its own case falls back to "#000000", the same as Black.
 */
namespace MelreNex.Core.US.Enums
{
    public static class ColorEnumExtensions
    {
        public static string AsColor(this ColorEnum me)
        {
            switch (me)
            {
                case ColorEnum.Red:
                    return "#E60000";
                case ColorEnum.Green:
                    return "#2ecc71";
                case ColorEnum.Blue:
                    return "#3498db";
                case ColorEnum.Orange:
                    return "#ff8c0b";
                case ColorEnum.White:
                    return "#FFFFFF";
                case ColorEnum.Black:
                    return "#000000";
                case ColorEnum.Gray:
                    return "#868787";
                default:
                    return "#000000";
            }
        }
    }
}
