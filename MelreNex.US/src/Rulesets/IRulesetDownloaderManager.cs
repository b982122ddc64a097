/*
 * A single asynchronous call that downloads the rulesets.
 */
using System.Threading.Tasks;

namespace MelreNex.US.Rulesets
{
    public interface IRulesetDownloaderManager
    {
        Task DownloadRulesetsAsync();
    }
}
