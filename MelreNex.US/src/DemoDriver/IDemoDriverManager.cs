/*
 * Operations for a demo driver: signing up, sending sign-up and more-information requests,
 * downloading public rules and setting up the app.
 */
using System.Net.Http;
using System.Threading.Tasks;
using MelreNex.US.Driver;

namespace MelreNex.US.DemoDriver
{
    public interface IDemoDriverManager
    {
        Task SignUpAsync(string firstName, string lastName, string email, string countryCode);

        Task<bool> ExecuteSignUpWebRequestAsync();

        Task<bool> RequestMoreInformationAsync(string cellNumber, string zipCode, string organizationName);

        Task<HttpResponseMessage> DownloadPublicRulesWebRequestAsync();
        void ConfigureAppForDemoDriver();

        bool IsDemoDriver { get; }

        IDriverModel DemoDriver { get; }

        Task SetUpAppForGarrotoDriverAsync();
    }
}
