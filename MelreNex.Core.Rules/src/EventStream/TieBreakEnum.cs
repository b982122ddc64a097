/*
 * Picks whether original or injected events win a tie when weaving; FavourOriginal is the zero
 * default.
 */
namespace MelreNex.Core.Rules.EventStream
{
    public enum TieBreakEnum
    {
        FavourOriginal,
        FavourInjected
    }
}
