/*
 * Tests demo driver sign-up: the form's checks and its hand-off to the terms, the full path from
 * form through accepted terms to a demo driver synced with a local server, a request for more
 * information made offline and sent once the network returns, and the ZIP code check on that
 * request. Each test begins from a reset container with a recording presenter. The end-to-end
 * tests then start the initialized app against a LocalServer through StartAppWithServer, and read
 * the results back from the container and from the server's recorded requests.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US;
using MelreNex.US.Association;
using MelreNex.US.DemoDriver;
using MelreNex.US.Dialogs;
using MelreNex.US.Driver;
using MelreNex.US.Messages;
using MelreNex.US.ResourceLookup;
using MelreNex.US.TermsAndConditions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace MelreNex.Tests
{
    public class SignUpTests
    {
        public SignUpTests()
        {
            // xUnit builds a new instance for each test, so this reset runs before every test;
            // StartAppWithServer resets again through InitializedApp.Start.
            TestApp.Reset();
        }

        /// <summary>
        /// The view model is built by hand with fake strings. The fake's string getters return
        /// their own names, which is why errors are compared with resource names such as
        /// SignUpEmptyFirstNameErrorMessage.
        /// </summary>
        private static DemoDriverSignUpViewModel SignUpForm(string firstName, string lastName, string email)
        {
            var viewModel = new DemoDriverSignUpViewModel(Fake<IStringResources>.Create(out _));
            viewModel.Init(new DemoDriverSignUpViewModel.DetailParameters { CountryCode = "US" });
            viewModel.FirstName = firstName;
            viewModel.LastName = lastName;
            viewModel.Email = email;
            return viewModel;
        }

        /// <summary>
        /// The app started with the region's server at this machine, and the platform's dialogs.
        /// </summary>
        public static Fake<IDialogService> StartAppWithServer(LocalServer server)
        {
            // Set before the app starts, so the server URL is in place when App.Initialize runs
            // inside InitializedApp.Start.
            AppContext.SetData("MelreNex.ServerUrl", server.Url);
            InitializedApp.Start();
            // Registered after Start, so these fakes replace whatever the app registered for the
            // same interfaces.
            Mvx.RegisterSingleton(Fake<IDialogService>.Create(out var dialogs));
            Mvx.RegisterSingleton(Fake<IStringResources>.Create(out _));
            Mvx.RegisterSingleton(Fake<IProgressDialogService>.Create(out _));
            return dialogs;
        }

        [Fact]
        public async Task DemoSignUpGoesFromTheFormThroughTheTermsToADriverThatTheDemoServerAnswersFor()
        {
            // Every path gets status 200 and an id of 77, which later becomes the demo driver's
            // id.
            using (var depot = new LocalServer { Answer = path => (200, "{\"id\":77}") }.Start())
            {
                StartAppWithServer(depot);
                await ((MvxAsyncCommand)SignUpForm("Dana", "Driver", "dana@fleet.example").NextCommand).ExecuteAsync();
                // Next on a valid form asks the presenter for the terms; loading that one request
                // yields the screen the user would see.
                var terms = (DemoDriverTermsAndConditionsViewModel)new MvxViewModelLoader().LoadViewModel(TestApp.Presenter.Requests.Single(), null);
                var accepted = 0;
                terms.TermsAndConditionsAccepted += (s, e) => accepted++;

                // Accepting the terms is what sends the sign-up; before this the server has
                // received nothing.
                await terms.AcceptCommand.ExecuteAsync();

                Assert.Equal(1, accepted);
                var signUp = depot.Requests.Single();
                Assert.Equal(("POST", "demodriver/signup"), (signUp.Method, signUp.Path));
                Assert.Contains("\"firstName\":\"Dana\"", signUp.Body);
                var manager = Mvx.Resolve<IDemoDriverManager>();
                Assert.True(manager.IsDemoDriver);
                // The id 77 from the server's answer becomes DemoDriverId, and the driver counts
                // as synced.
                Assert.Equal((true, 77L), (manager.DemoDriver.HasDemoDriverBeenSyncedToDepot, manager.DemoDriver.DemoDriverId));
                // Sign-up also leaves an active association named Demo Carrier.
                Assert.Equal("Demo Carrier", Mvx.Resolve<IAssociationManager>().GetActiveAssociation().OrganisationName);
                var appTerms = Mvx.IocConstruct<TermsAndConditionsViewModel>();
                // Afterwards the app's own terms screen shows the demo terms file and no longer
                // asks for agreement.
                Assert.Equal(("demodriver_termsconditions.html", false), (appTerms.TermsAndConditionsFileName, appTerms.ShouldPromptForAgreeingTerms));

                Assert.IsType<WebServiceManagerDemoDriver>(Mvx.Resolve<IWebServiceManager>());
                var driverManager = Mvx.Resolve<IDriverManager>();
                // Logging in with the demo driver's depot id succeeds, and the name comes from the
                // form: Dana plus Driver gives Dana Driver.
                Assert.True((await driverManager.DriverLoginAsync(manager.DemoDriver.DepotId.Value)).Data.Success);
                Assert.Equal("Dana Driver", driverManager.CurrentDriver.Name);

                // A second App.Initialize, as on a restart, still leaves the demo web service
                // manager in place.
                new Core.US.App().Initialize();
                Assert.IsType<WebServiceManagerDemoDriver>(Mvx.Resolve<IWebServiceManager>());
            }
        }

        [Fact]
        public async Task MoreInformationAskedOfflineIsSentWhenTheNetworkReturns()
        {
            // Built but not started, so the sign-up and the first information request find nothing
            // listening, as when offline.
            using (var depot = new LocalServer { Answer = path => (200, "{\"id\":77}") })
            {
                var dialogs = StartAppWithServer(depot);
                var manager = Mvx.Resolve<IDemoDriverManager>();
                await manager.SignUpAsync("Dana", "Driver", "dana@fleet.example", "US");
                var request = Mvx.IocConstruct<RequestMoreInformationViewModel>();
                request.CellNumber = "555 0100";
                request.ZipCode = "97214";

                await ((MvxAsyncCommand)request.NextCommand).ExecuteAsync();

                // The title arrives as a resource name because the fake string resources return
                // each getter's own name.
                Assert.Contains(dialogs.Calls, c => c.Name == "ShowOkDialogAsync" && (string)c.Args[0] == "RequestMoreInformationOffLineToBeSentLaterTitle");
                Assert.Equal((false, RequestedInformationStates.RequestPending), (manager.DemoDriver.HasDemoDriverBeenSyncedToDepot, manager.DemoDriver.RequestedInformationState));

                // The server must be listening before the network message is published, or the
                // resend would fail again.
                depot.Start();
                Mvx.Resolve<IMvxMessenger>().Publish(new OnNetworkConnected(this));

                // The resend is not awaited by the test, so the state is polled for up to ten
                // seconds.
                Assert.True(SpinWait.SpinUntil(() => manager.DemoDriver.RequestedInformationState == RequestedInformationStates.Requested, 10000));
                // The sign-up is sent again first, and the information request follows it.
                Assert.Equal(new[] { "demodriver/signup", "demodriver/requestinformation" }, depot.Requests.Select(r => r.Path));
                // The information request carries the id 77 that the resent sign-up obtained.
                Assert.Contains("\"id\":77", depot.Requests[1].Body);
                Assert.Contains("\"zipCode\":\"97214\"", depot.Requests[1].Body);
            }
        }

        [Fact]
        public async Task BadFieldsFailValidationWithTheirMessagesAndStay()
        {
            // The first name is only a space and the email has no domain suffix; the last name is
            // valid.
            var viewModel = SignUpForm(" ", "Driver", "dana@fleet");
            var failed = 0;
            viewModel.ValidationFailed += (s, e) => failed++;

            await ((MvxAsyncCommand)viewModel.NextCommand).ExecuteAsync();

            // ValidationFailed is raised once for the whole form, not once per bad field.
            Assert.Equal(1, failed);
            Assert.Equal("SignUpEmptyFirstNameErrorMessage", viewModel.FirstNameError);
            Assert.Null(viewModel.LastNameError);
            Assert.Equal("SignUpInvalidEmailErrorMessage", viewModel.EmailError);
            // A failed form stays where it is: nothing is shown.
            Assert.Empty(TestApp.Presenter.Requests);

            viewModel.FirstName = "Dana";
            // Setting the field clears its error at once, without running Next again.
            Assert.Null(viewModel.FirstNameError);
        }

        [Fact]
        public async Task AValidFormGoesOnToTheTermsWithItsDetails()
        {
            var viewModel = SignUpForm("Dana", "Driver", "dana@fleet.example");

            await ((MvxAsyncCommand)viewModel.NextCommand).ExecuteAsync();

            var request = Assert.Single(TestApp.Presenter.Requests);
            Assert.Equal(typeof(DemoDriverTermsAndConditionsViewModel), request.ViewModelType);
            var details = Assert.IsType<DemoDriverTermsAndConditionsViewModel.DetailParameters>(request.ParameterValues);
            // The country code comes from Init in SignUpForm, not from a field.
            Assert.Equal(("Dana", "Driver", "dana@fleet.example", "US"), (details.FirstName, details.LastName, details.Email, details.CountryCode));
        }

        [Fact]
        public async Task MoreInformationNeedsAZipCodeOfFiveDigits()
        {
            // The manager is faked, so its calls are recorded and nothing reaches a server.
            var manager = Fake<IDemoDriverManager>.Create(out var managerFake);
            var viewModel = new RequestMoreInformationViewModel(Fake<IStringResources>.Create(out _), manager,
                Fake<IDialogService>.Create(out _), Fake<IProgressDialogService>.Create(out _))
            {
                FirstName = "Dana", LastName = "Driver", Email = "dana@fleet.example", CellNumber = "555 0100", ZipCode = "9721"
            };

            await ((MvxAsyncCommand)viewModel.NextCommand).ExecuteAsync();
            // A four-digit ZIP code such as 9721 fails with this error, and the manager is not
            // called.
            Assert.Equal("SignUpEmptyZipCodeErrorMessage", viewModel.ZipCodeError);
            Assert.DoesNotContain(managerFake.Calls, c => c.Name == nameof(IDemoDriverManager.RequestMoreInformationAsync));

            viewModel.ZipCode = "97214-1234";
            // Without this entry the fake would return null for a Task<bool>, and awaiting null
            // would throw.
            managerFake.Returns[nameof(IDemoDriverManager.RequestMoreInformationAsync)] = Task.FromResult(true);
            await ((MvxAsyncCommand)viewModel.NextCommand).ExecuteAsync();
            // A ZIP+4 value such as 97214-1234 passes and reaches the manager unchanged as the
            // second argument.
            Assert.Contains(managerFake.Calls, c => c.Name == nameof(IDemoDriverManager.RequestMoreInformationAsync) && (string)c.Args[1] == "97214-1234");
            // On success the screen closes; the hint goes to the presenter that the constructor's
            // reset registered.
            Assert.IsType<MvxClosePresentationHint>(TestApp.Presenter.Hints.Single());
        }
    }
}
