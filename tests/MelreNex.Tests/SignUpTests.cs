using System.Linq;
using System.Threading.Tasks;
using MelreNex.US;
using MelreNex.US.DemoDriver;
using MelreNex.US.Dialogs;
using MelreNex.US.ResourceLookup;
using MvvmCross.Core.ViewModels;
using Xunit;

namespace MelreNex.Tests
{
    public class SignUpTests
    {
        public SignUpTests()
        {
            TestApp.Reset();
        }

        private static DemoDriverSignUpViewModel SignUpForm(string firstName, string lastName, string email)
        {
            var viewModel = new DemoDriverSignUpViewModel(Fake<IStringResources>.Create(out _));
            viewModel.Init(new DemoDriverSignUpViewModel.DetailParameters { CountryCode = "US" });
            viewModel.FirstName = firstName;
            viewModel.LastName = lastName;
            viewModel.Email = email;
            return viewModel;
        }

        [Fact]
        public async Task BadFieldsFailValidationWithTheirMessagesAndStay()
        {
            var viewModel = SignUpForm(" ", "Driver", "dana@fleet");
            var failed = 0;
            viewModel.ValidationFailed += (s, e) => failed++;

            await ((MvxAsyncCommand)viewModel.NextCommand).ExecuteAsync();

            Assert.Equal(1, failed);
            Assert.Equal("SignUpEmptyFirstNameErrorMessage", viewModel.FirstNameError);
            Assert.Null(viewModel.LastNameError);
            Assert.Equal("SignUpInvalidEmailErrorMessage", viewModel.EmailError);
            Assert.Empty(TestApp.Presenter.Requests);

            viewModel.FirstName = "Dana";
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
            Assert.Equal(("Dana", "Driver", "dana@fleet.example", "US"), (details.FirstName, details.LastName, details.Email, details.CountryCode));
        }

        [Fact]
        public async Task MoreInformationNeedsAZipCodeOfFiveDigits()
        {
            var manager = Fake<IDemoDriverManager>.Create(out var managerFake);
            var viewModel = new RequestMoreInformationViewModel(Fake<IStringResources>.Create(out _), manager,
                Fake<IDialogService>.Create(out _), Fake<IProgressDialogService>.Create(out _))
            {
                FirstName = "Dana", LastName = "Driver", Email = "dana@fleet.example", CellNumber = "555 0100", ZipCode = "9721"
            };

            await ((MvxAsyncCommand)viewModel.NextCommand).ExecuteAsync();
            Assert.Equal("SignUpEmptyZipCodeErrorMessage", viewModel.ZipCodeError);
            Assert.DoesNotContain(managerFake.Calls, c => c.Name == nameof(IDemoDriverManager.RequestMoreInformationAsync));

            viewModel.ZipCode = "97214-1234";
            managerFake.Returns[nameof(IDemoDriverManager.RequestMoreInformationAsync)] = Task.FromResult(true);
            await ((MvxAsyncCommand)viewModel.NextCommand).ExecuteAsync();
            Assert.Contains(managerFake.Calls, c => c.Name == nameof(IDemoDriverManager.RequestMoreInformationAsync) && (string)c.Args[1] == "97214-1234");
            Assert.IsType<MvxClosePresentationHint>(TestApp.Presenter.Hints.Single());
        }
    }
}
