/*
 * View model for the demo driver's terms and conditions screen. Init copies the name, email and
 * country code from the navigation parameters. AcceptCommand signs the driver up while a progress
 * dialog is shown and hides the dialog even if sign-up throws. An exception then leaves
 * AcceptAsync before anything else runs. Only after sign-up returns normally does it store the
 * country code in settings, show a confirmation dialog and, once that dialog is closed, raise
 * TermsAndConditionsAccepted. CancelCommand goes back to the sign-up options screen. Both commands
 * are created on first read and reused after that.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MelreNex.US.Configuration;
using MelreNex.US.Dialogs;
using MelreNex.US.DeviceAssociation;
using MelreNex.US.MVVM;
using MelreNex.US.ResourceLookup;
using MelreNex.US.Settings;
using MvvmCross.Core.ViewModels;

namespace MelreNex.US.DemoDriver
{
    public class DemoDriverTermsAndConditionsViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IStringResources _stringResources;
        private readonly IDemoDriverManager _demoDriverManager;
        private readonly IProgressDialogService _progressDialogService;
        private readonly ISettings _settings;

        private TrackedAsyncCommand _acceptCommand;
        private ICommand _cancelCommand;
        /// <summary>
        /// Raised only at the end of a successful accept. Whoever shows this screen subscribes here
        /// to learn that the terms were accepted.
        /// </summary>
        public event EventHandler TermsAndConditionsAccepted;


        public DemoDriverTermsAndConditionsViewModel(IDialogService dialogService, IStringResources stringResources, IDemoDriverManager demoDriverManager, IProgressDialogService progressDialogService, ISettings settings)
        {
            _settings = settings;
            _progressDialogService = progressDialogService;
            _dialogService = dialogService;
            _stringResources = stringResources;
            _demoDriverManager = demoDriverManager;
        }

        /// <summary>
        /// Copies the navigation parameters. Until this runs, all four values are null and would be
        /// passed to SignUpAsync as null.
        /// </summary>
        public void Init(DetailParameters detailParameters)
        {
            FirstName = detailParameters.FirstName;
            LastName = detailParameters.LastName;
            Email = detailParameters.Email;
            CountryCode = detailParameters.CountryCode;
        }

        /// <summary>
        /// Set only by Init. These values are what AcceptAsync sends to sign-up and saves to
        /// settings.
        /// </summary>
        internal string Email { get; private set; }
        internal string LastName { get; private set; }
        internal string FirstName { get; private set; }
        internal string CountryCode { get; private set; }

        /// <summary>
        /// Built once and cached, so bindings always see the same command instance.
        /// </summary>
        public TrackedAsyncCommand AcceptCommand => _acceptCommand ?? (_acceptCommand = new TrackedAsyncCommand(async () => await AcceptAsync()));

        private async Task AcceptAsync()
        {
            try
            {
                // Shown with an empty title. The finally block below always hides it again.
                _progressDialogService.ShowProgressDialog("", _stringResources.SigningUpMessage);

                await _demoDriverManager.SignUpAsync(FirstName, LastName, Email, CountryCode);
            }
            finally
            {
                // Runs on success and on exception, so the progress dialog cannot stay on screen.
                // A thrown exception still passes on after this and skips the steps below.
                _progressDialogService.HideProgressDialog();
            }

            // Saved only after sign-up has returned without throwing, so a failed sign-up leaves
            // the stored country unchanged.
            _settings.CountryCode = CountryCode;

            await _dialogService.ShowOkDialogAsync(_stringResources.DemoDriverTermsAndConditionsDialogTitle, _stringResources.DemoDriverTermsAndConditionsDialogMessage, true);

            // The event fires only after the dialog has been closed, because ShowOkDialogAsync is
            // awaited. With no subscribers, nothing happens.
            TermsAndConditionsAccepted?.Invoke(this, EventArgs.Empty);
        }

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new TrackedCommand(Cancel));

        private void Cancel()
        {
            // Returns to the options screen through ShowViewModelWithoutBackStack, not plain
            // ShowViewModel.
            this.ShowViewModelWithoutBackStack<DriverSignUpOptionsViewModel>();
        }

        /// <summary>
        /// Carrier for the navigation values. Init copies each of its four properties.
        /// </summary>
        public class DetailParameters
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Email { get; set; }
            public string CountryCode { get; set; }
        }
    }
}
