/*
 * Up or down, numbered from 1, so the default 0 matches neither.
 */
namespace MelreNex.US.Logbook
{
    public enum ArrowDirection
    {
        Up = 1,
        Down = 2
    };
}
