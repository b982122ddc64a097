/*
 * View model for the first sign-up screen, where the user picks a region and then either signs up
 * as a demo driver or associates the device. The selected region starts as the configured default.
 * SelectCountryCommand lists the region names in a selection dialog and maps the chosen index back
 * to the same list. Both navigation commands pass the selected region's Code to the next screen.
 * SelectedCountryName follows the selection for display and gets a change notification whenever
 * the selection changes.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MelreNex.US.Configuration;
using MelreNex.US.Dialogs;
using MelreNex.US.DeviceAssociation;
using MelreNex.US.MVVM;
using MvvmCross.Core.ViewModels;

namespace MelreNex.US.DemoDriver
{
    public class DriverSignUpOptionsViewModel : MvxViewModel
    {
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly IDialogService _dialogService;
        private CountryData _selectedCountryData;
        private ICommand _selectCountryCommand;
        private ICommand _signUpDemoDriverCommand;
        private ICommand _showAssociateDeviceCommand;

        public DriverSignUpOptionsViewModel(IAppConfigurationManager appConfigurationManager, IDialogService dialogService)
        {
            _appConfigurationManager = appConfigurationManager;
            _dialogService = dialogService;
            // Goes through the private setter, so the derived name's change notification fires for
            // the starting value too.
            SelectedCountryData = appConfigurationManager.DefaultCountry;
        }

        public CountryData SelectedCountryData
        {
            get { return _selectedCountryData; }
            private set
            {
                // SetProperty returns true only when the value actually changed. Only then is a
                // change raised for SelectedCountryName, which has no setter of its own.
                if (SetProperty(ref _selectedCountryData, value))
                {
                    RaisePropertyChanged(() => SelectedCountryName);
                }
            }
        }

        /// <summary>
        /// Derived property. It updates in the UI only because the SelectedCountryData setter
        /// raises its change.
        /// </summary>
        public string SelectedCountryName => SelectedCountryData.Name;

        public ICommand SelectCountryCommand => _selectCountryCommand ?? (_selectCountryCommand = new TrackedAsyncCommand(async () => await SelectCountryAsync()));

        private async Task SelectCountryAsync()
        {
            // Select keeps the list's order, so a position in the dialog matches the same index in
            // SupportedCountries.
            var options = _appConfigurationManager.SupportedCountries.Select(c => c.Name);
            var selected = await _dialogService.ShowSelectionDialogAsync("Select your region", options);
            // A negative index means nothing was chosen, so the current selection is kept. For
            // example, -1 leaves the default region in place.
            if (selected.SelectedItemId < 0) return;

            // The index goes straight into the list. With the one configured region, index 0 gives
            // the "US" entry.
            SelectedCountryData = _appConfigurationManager.SupportedCountries[selected.SelectedItemId];
        }

        public ICommand SignUpDemoDriverCommand => _signUpDemoDriverCommand ?? (_signUpDemoDriverCommand = new TrackedCommand(ShowSignUpDemoDriverView));

        private void ShowSignUpDemoDriverView()
        {
            // Only the region code is passed on. The sign-up screen gets the rest from the user.
            ShowViewModel<DemoDriverSignUpViewModel>(new DemoDriverSignUpViewModel.DetailParameters {CountryCode = SelectedCountryData.Code });
        }

        public ICommand ShowAssociateDeviceCommand => _showAssociateDeviceCommand ?? (_showAssociateDeviceCommand = new TrackedCommand(ShowAssociateDevice));

        private void ShowAssociateDevice()
        {
            // Device association gets the same region code as demo sign-up.
            ShowViewModel<AssociateDeviceViewModel>(new AssociateDeviceViewModel.DetailParameters() { CountryCode = SelectedCountryData.Code });
        }

    }
}
