/*
 * Screen where a demo driver asks for more information. It adds a cell number, a ZIP code and an
 * optional organization name to the name and email fields of SignUpViewModelBase. When the manager
 * already holds a demo driver, the constructor fills every field from that driver. Validation adds
 * checks for the cell number and ZIP code to the base checks. Proceeding sends the request with a
 * progress dialog shown. The result picks one of two message dialogs, and after the dialog is
 * closed the screen goes back. If sending throws, the progress dialog is hidden and the exception
 * skips the message and the navigation.
 */
using System;
using System.Threading.Tasks;
using MelreNex.US.Dialogs;
using MelreNex.US.Extensions;
using MelreNex.US.ResourceLookup;

namespace MelreNex.US.DemoDriver
{
    public class RequestMoreInformationViewModel : SignUpViewModelBase
    {
        private readonly IDemoDriverManager _demoDriverManager;
        private readonly IDialogService _dialogService;
        private readonly IProgressDialogService _progressDialogService;

        private string _cellNumber;
        private string _cellNumberError;
        private string _zipCode;
        private string _zipCodeError;
        private string _organizationName;

        public RequestMoreInformationViewModel(IStringResources stringResources, IDemoDriverManager demoDriverManager, IDialogService dialogService, IProgressDialogService progressDialogService) 
            : base(stringResources)
        {
            _progressDialogService = progressDialogService;
            _dialogService = dialogService;
            _demoDriverManager = demoDriverManager;
            // With no demo driver, every field stays null. Prefilling goes through the setters,
            // which also clear the matching error properties.
            if (demoDriverManager.DemoDriver != null)
            {
                FirstName = demoDriverManager.DemoDriver.FirstName;
                LastName = demoDriverManager.DemoDriver.LastName;
                Email = demoDriverManager.DemoDriver.EmailAddress;
                CellNumber = demoDriverManager.DemoDriver.CellNumber;
                ZipCode = demoDriverManager.DemoDriver.ZipCode;
                OrganizationName = demoDriverManager.DemoDriver.OrganizationName;
            }
        }

        /// <summary>
        /// The base class calls this only after validation has passed, so CellNumber and ZipCode
        /// are not blank here.
        /// </summary>
        protected override async Task OnProceedAsync()
        {
            // Declared outside the try so it can be read after the finally. It is only read when
            // the call returned, because an exception leaves the method first.
            bool success;
            try
            {
                _progressDialogService.ShowProgressDialog("", StringResources.SendingRequestMessage);
                success = await _demoDriverManager.RequestMoreInformationAsync(CellNumber, ZipCode, OrganizationName);
            }
            finally
            {
                _progressDialogService.HideProgressDialog();
            }

            // True shows the "sent" texts. False shows the texts named OffLineToBeSentLater.
            if (success)
            {
                await _dialogService.ShowOkDialogAsync(StringResources.RequestMoreInformationSentTitle, StringResources.RequestMoreInformationSentMessage, false);
            }
            else
            {
                await _dialogService.ShowOkDialogAsync(StringResources.RequestMoreInformationOffLineToBeSentLaterTitle, StringResources.RequestMoreInformationOffLineToBeSentLaterMessage, false);
            }

            // Runs only after the awaited dialog has been closed, whichever result was shown.
            BackCommand.Execute(null);
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns><c>true</c>, if valid, <c>false</c> otherwise.</returns>
        protected override bool OnValidate()
        {
            // The base hook returns true. All checks below run even after one fails, so every bad
            // field shows its error at once. OrganizationName is not checked.
            var isValid = base.OnValidate();
            if (string.IsNullOrWhiteSpace(CellNumber))
            {
                CellNumberError = StringResources.SignUpEmptyCellNumberErrorMessage;
                isValid = false;
            }

            // The blank check comes first, so IsValidZipCode is never called on null. A blank ZIP
            // code and a rejected one get the same message.
            if (string.IsNullOrWhiteSpace(ZipCode))
            {
                ZipCodeError = StringResources.SignUpEmptyZipCodeErrorMessage;
                isValid = false;
            }
            else if (!ZipCode.IsValidZipCode())
            {
                ZipCodeError = StringResources.SignUpEmptyZipCodeErrorMessage;
                isValid = false;
            }

            return isValid;
        }

        public string CellNumber
        {
            get => _cellNumber;
            // The error is cleared on every assignment, even when SetProperty finds the value
            // unchanged and returns false.
            set
            {
                SetProperty(ref _cellNumber, value);
                CellNumberError = null;
            }
        }

        public string CellNumberError
        {
            get => _cellNumberError;
            // The setter is private, so only validation sets this error. Editing the cell number
            // clears it.
            private set => SetProperty(ref _cellNumberError, value);
        }

        public string ZipCode
        {
            get => _zipCode;
            set
            {
                SetProperty(ref _zipCode, value);
                ZipCodeError = null;
            }
        }

        public string ZipCodeError
        {
            get => _zipCodeError;
            private set => SetProperty(ref _zipCodeError, value);
        }

        /// <summary>
        /// Has no error property and is not validated, so the field may stay empty.
        /// </summary>
        public string OrganizationName
        {
            get => _organizationName;
            set => SetProperty(ref _organizationName, value);
        }
    }
}
