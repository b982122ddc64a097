/*
 * Tests the two terms screens. Agreeing to the app terms stores the acceptance in settings.json,
 * stops the prompt and closes the screen. Agreeing during device association publishes a message
 * to subscribers and closes the screen. Each test starts a fully initialized app, which also gives
 * it a new data folder.
 */
using System.IO;
using System.Linq;
using MelreNex.US.Settings;
using MelreNex.US.TermsAndConditions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace MelreNex.Tests
{
    public class TermsTests
    {
        public TermsTests()
        {
            InitializedApp.Start();
        }

        [Fact]
        public void AgreeingStoresAcceptanceInTheSettingsFileAndCloses()
        {
            var viewModel = Mvx.IocConstruct<TermsAndConditionsViewModel>();
            Assert.True(viewModel.ShouldPromptForAgreeingTerms);

            viewModel.AgreeOnTermsCommand.Execute(null);

            Assert.True(AppSettings.TermsHadBeenAccepted);
            // The settings file is written into this test's own data folder, so text from another
            // run cannot match here.
            Assert.Contains("terms_had_been_accepted", File.ReadAllText(Path.Combine(TestApp.DataFolder, "settings.json")));
            Assert.False(viewModel.ShouldPromptForAgreeingTerms);
            var hint = Assert.IsType<MvxClosePresentationHint>(TestApp.Presenter.Hints.Single());
            Assert.Same(viewModel, hint.ViewModelToClose);
        }

        [Fact]
        public void AgreeingDuringAssociationTellsSubscribersThenCloses()
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            var heard = 0;
            var token = messenger.SubscribeOnMainThread<AssociateDeviceTermsAndConditionsViewModel.HasAgreedTermsAndConditionsMessage>(m => heard++);
            var viewModel = new AssociateDeviceTermsAndConditionsViewModel(messenger);

            viewModel.AgreeOnTermsCommand.Execute(null);

            // The subscriber has already run when Execute returns.
            Assert.Equal(1, heard);
            Assert.IsType<MvxClosePresentationHint>(TestApp.Presenter.Hints.Single());
            // The insights fake is shared by the whole run, so these checks show that the commands
            // were tracked, not in which test.
            Assert.Contains(TestApp.Insights.Calls, c => c.Name == "Track" && (string)c.Args[0] == "AgreeOnTermsCommand");
            Assert.Contains(TestApp.Insights.Calls, c => c.Name == "Track" && (string)c.Args[0] == "BackCommand");
        }
    }
}
