/*
 * Hides how new string identifiers are created behind a single method.
 */
namespace MelreNex.Core.Rules.Contract
{
    public interface IUniqueIdCreator
    {
        string NewUniqueId();
    }
}
