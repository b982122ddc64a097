/*
 * Shared base for the sign-up forms. It holds first name, last name and email, each with an error
 * message that validation fills in and that clears when the field is edited. NextCommand runs
 * validation. On failure it raises ValidationFailed and stops. On success it calls the subclass's
 * OnProceedAsync. Validation checks all three fields and then always calls the OnValidate hook, so
 * a subclass's own errors appear together with the base errors.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MelreNex.US.Extensions;
using MelreNex.US.MVVM;
using MelreNex.US.ResourceLookup;

namespace MelreNex.US.DemoDriver
{
    public abstract class SignUpViewModelBase : BaseViewModel
    {
        /// <summary>
        /// Raised after the error properties have been set, so handlers can already read the
        /// messages.
        /// </summary>
        public event EventHandler ValidationFailed;

        /// <summary>
        /// Protected so subclasses can use the same string resources for their own messages.
        /// </summary>
        protected IStringResources StringResources { get; }

        private ICommand _nextCommand;

        private string _firstName;
        private string _lastName;
        private string _email;

        private string _firstNameError;
        private string _lastNameError;
        private string _emailError;

        protected SignUpViewModelBase(IStringResources stringResources)
        {
            StringResources = stringResources;
        }

        public string FirstName
        {
            get => _firstName;
            // Any assignment clears the error, even one that leaves the value unchanged.
            set
            {
                SetProperty(ref _firstName, value);
                FirstNameError = null;
            }
        }

        public string LastName
        {
            get => _lastName;
            set
            {
                SetProperty(ref _lastName, value);
                LastNameError = null;
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                SetProperty(ref _email, value);
                EmailError = null;
            }
        }

        public string FirstNameError
        {
            get => _firstNameError;
            // Private setters: only Validate writes these error messages.
            private set => SetProperty(ref _firstNameError, value);
        }

        public string LastNameError
        {
            get => _lastNameError;
            private set => SetProperty(ref _lastNameError, value);
        }

        public string EmailError
        {
            get => _emailError;
            private set => SetProperty(ref _emailError, value);
        }

        /// <summary>
        /// Built once and cached, so the UI binds to a single command instance.
        /// </summary>
        public ICommand NextCommand => _nextCommand ?? (_nextCommand = new TrackedAsyncCommand(async () => await ValidateAndProceedAsync()));

        private async Task ValidateAndProceedAsync()
        {
            // When validation fails, OnProceedAsync never runs. Subclasses can assume the fields
            // are valid there.
            if (!Validate())
            {
                ValidationFailed?.Invoke(this, new EventArgs());
                return;
            }

            await OnProceedAsync();
        }

        protected abstract Task OnProceedAsync();

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns><c>true</c>, if valid, <c>false</c> otherwise.</returns>
        private bool Validate()
        {
            // Each check sets its own error and never returns early, so all invalid fields are
            // flagged in one pass.
            var isValid = true;
            if (string.IsNullOrWhiteSpace(FirstName))
            {
                FirstNameError = StringResources.SignUpEmptyFirstNameErrorMessage;
                isValid = false;
            }
            if (string.IsNullOrWhiteSpace(LastName))
            {
                LastNameError = StringResources.SignUpEmptyLastNameErrorMessage;
                isValid = false;
            }
            // The blank check goes first, so IsValidEmail never sees null. A blank address and a
            // rejected one show the same message.
            if (string.IsNullOrWhiteSpace(Email))
            {
                EmailError = StringResources.SignUpInvalidEmailErrorMessage;
                isValid = false;
            }
            else if (!Email.IsValidEmail())
            {
                EmailError = StringResources.SignUpInvalidEmailErrorMessage;
                isValid = false;
            }

            // The hook runs even when the base checks have failed, so the subclass's errors are
            // shown as well.
            if (!OnValidate())
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Default hook, accepting everything. Subclasses add their checks here and should call
        /// this base.
        /// </summary>
        protected virtual bool OnValidate()
        {
            return true;
        }
    }
}
