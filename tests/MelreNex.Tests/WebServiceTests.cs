/*
 * Tests device pairing against a LocalServer. A successful activation stores the association and
 * passphrase, and later requests carry the auth token. A refused activation reports Unauthorized
 * and stores nothing. A server that was never started gives a failed result instead of an
 * exception. Associate runs the pairing view model through its terms screen and waits for the
 * outcome.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Association;
using MelreNex.US.DeviceAssociation;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.KeyStore;
using MelreNex.US.TermsAndConditions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Xunit;

namespace MelreNex.Tests
{
    public class WebServiceTests
    {
        /// <summary>
        /// Answer to device/activate: the organisation name, the passphrase to store and the
        /// modules, where LOGBOOK turns the logbook on.
        /// </summary>
        private const string Activation = "{\"orgName\":\"Acme Freight\",\"passphrase\":\"blue-truck\",\"modules\":[\"LOGBOOK\"]}";

        /// <summary>
        /// Enters the auth token, agrees to the terms that the association shows, and waits for the
        /// pairing to end.
        /// </summary>
        internal static AssociateDeviceViewModel Associate(string authToken, out WebServiceResultStatus? failure)
        {
            var associate = Mvx.IocConstruct<AssociateDeviceViewModel>();
            associate.Init(new AssociateDeviceViewModel.DetailParameters { CountryCode = "US" });
            WebServiceResultStatus? failed = null;
            associate.AssociationFailed += (s, status) => failed = status;
            associate.AuthToken = authToken;

            associate.AssociateCommand.Execute(null);
            // The associate command shows the terms first, and the test agrees to them as a user
            // would.
            var terms = (AssociateDeviceTermsAndConditionsViewModel)new MvxViewModelLoader().LoadViewModel(TestApp.Presenter.Requests.Single(), null);
            terms.AgreeOnTermsCommand.Execute(null);

            // Waits up to ten seconds for either outcome; on a timeout both stay null and the
            // caller's asserts fail.
            SpinWait.SpinUntil(() => associate.Association != null || failed != null, 10000);
            failure = failed;
            return associate;
        }

        [Fact]
        public async Task PairingWithAFleetSendsLaterCallsToItsServerWithTheAuthToken()
        {
            // The activation gets 201 with the activation JSON; every other path gets a list with
            // one vehicle.
            using (var server = new LocalServer { Answer = path => path == "device/activate" ? (201, Activation) : (200, "[{\"registration\":\"TRK1\"}]") }.Start())
            {
                SignUpTests.StartAppWithServer(server);

                var associate = Associate("fleet-key", out _);

                Assert.Equal("Acme Freight", associate.Association.OrganisationName);
                // The first request is a POST that carries the raw auth token as its Authorization
                // header.
                Assert.Equal(("POST", "fleet-key"), (server.Requests[0].Method, server.Requests[0].Authorization));
                Assert.Equal("blue-truck", Mvx.Resolve<IKeyStoreManager>().GetValue(Keys.KeyPassphrase, null));
                Assert.True(await Mvx.Resolve<IAssociationManager>().HasActiveAssociationAsync(DeviceManager.DeviceID));
                Assert.True(Mvx.Resolve<IAssociationManager>().GetActiveAssociation().IsLogbookEnabled);

                var vehicles = Mvx.Resolve<IWebServiceManager>().GetVehicles("orgId=9", 5000);

                Assert.Equal(WebServiceResultStatus.OK, vehicles.WebServiceResult.WebServiceResultStatus);
                Assert.Equal("TRK1", vehicles.DataSet.Single().Registration);
                // The query string stays in the recorded path, and the same token is sent again
                // after pairing.
                Assert.Equal(("GET", "vehicles?orgId=9", "fleet-key"), (server.Requests[1].Method, server.Requests[1].Path, server.Requests[1].Authorization));

                Assert.True(Mvx.Resolve<IDriverManager>().GetRemoteDrivers("A1", "blue-truck").Success);
                // The organisation id passed to GetRemoteDrivers ends up in the query string.
                Assert.Equal("drivers?orgId=A1", server.Requests[2].Path);
            }
        }

        [Fact]
        public void ARefusedPairingIsReportedAndNothingIsStored()
        {
            // Every path gets 401 with a body that is not JSON.
            using (var server = new LocalServer { Answer = path => (401, "bad key") }.Start())
            {
                SignUpTests.StartAppWithServer(server);

                var associate = Associate("wrong-key", out var failure);

                // The 401 arrives as the Unauthorized status through AssociationFailed.
                Assert.Equal(WebServiceResultStatus.Unauthorized, failure);
                Assert.Null(associate.Association);
                Assert.Null(Mvx.Resolve<IAssociationManager>().GetActiveAssociation());
                Assert.Null(Mvx.Resolve<IKeyStoreManager>().GetValue(Keys.KeyPassphrase, null));
            }
        }

        [Fact]
        public void AnUnreachableServerGivesAFailedResultInsteadOfThrowing()
        {
            // Never started, so every connection is refused.
            using (var server = new LocalServer())
            {
                SignUpTests.StartAppWithServer(server);

                var update = Mvx.Resolve<IWebServiceManager>().CheckForUpdate("1.0");

                Assert.False(update.WebServiceResult.Success);
                Assert.NotEqual(WebServiceResultStatus.OK, update.WebServiceResult.WebServiceResultStatus);
            }
        }
    }
}
