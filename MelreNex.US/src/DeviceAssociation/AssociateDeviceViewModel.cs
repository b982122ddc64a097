using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.DemoDriver;
using MelreNex.US.Http;
using MelreNex.US.KeyStore;
using MelreNex.US.MVVM;
using MelreNex.US.Settings;
using MelreNex.US.TermsAndConditions;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.DeviceAssociation
{
    /// <summary>
    /// Pairs the device with a fleet in the region chosen before: the driver enters the fleet's
    /// auth token and agrees to the terms, then the fleet's server activates the device.
    /// </summary>
    public class AssociateDeviceViewModel : BaseViewModel
    {
        private readonly IAssociationManager _associationManager;
        private readonly IDemoDriverManager _demoDriverManager;
        private readonly IKeyStoreManager _keyStoreManager;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly ISettings _settings;
        private readonly IMvxMessenger _messenger;

        private MvxSubscriptionToken _hasAgreedTermsToken;
        private ICommand _associateCommand;
        private string _authToken;
        private DeviceActivationModel _association;

        /// <summary>
        /// The server did not activate the device; the status tells why.
        /// </summary>
        public event EventHandler<WebServiceResultStatus> AssociationFailed;

        /// <summary>
        /// The device is paired; the app goes on to its main screen.
        /// </summary>
        public event EventHandler Associated;

        /// <summary>
        /// Too many refused pairings: none is sent for the time that remains.
        /// </summary>
        public event EventHandler<TimeSpan> AppLocked;

        public AssociateDeviceViewModel(IAssociationManager associationManager, IDemoDriverManager demoDriverManager, IKeyStoreManager keyStoreManager, IAppConfigurationManager appConfigurationManager, ISettings settings, IMvxMessenger messenger)
        {
            _associationManager = associationManager;
            _demoDriverManager = demoDriverManager;
            _keyStoreManager = keyStoreManager;
            _appConfigurationManager = appConfigurationManager;
            _settings = settings;
            _messenger = messenger;
        }

        public void Init(DetailParameters detailParameters)
        {
            CountryCode = detailParameters.CountryCode;
        }

        internal string CountryCode { get; private set; }

        public string AuthToken
        {
            get => _authToken;
            set => SetProperty(ref _authToken, value);
        }

        /// <summary>
        /// Null until the device is paired; then the organisation and passphrase to show.
        /// </summary>
        public DeviceActivationModel Association
        {
            get => _association;
            private set => SetProperty(ref _association, value);
        }

        /// <summary>
        /// Shows the terms, unless the pairing is locked; agreeing to them starts the pairing.
        /// </summary>
        public ICommand AssociateCommand => _associateCommand ?? (_associateCommand = new TrackedCommand(ShowTermsAndConditions));

        private void ShowTermsAndConditions()
        {
            var lockTimeRemaining = _associationManager.CheckLockApp();
            if (lockTimeRemaining.HasValue)
            {
                AppLocked?.Invoke(this, lockTimeRemaining.Value);
                return;
            }

            _hasAgreedTermsToken?.Dispose();
            _hasAgreedTermsToken = _messenger.SubscribeOnMainThread<AssociateDeviceTermsAndConditionsViewModel.HasAgreedTermsAndConditionsMessage>(async m => await AssociateAsync());
            ShowViewModel<AssociateDeviceTermsAndConditionsViewModel>();
        }

        /// <summary>
        /// The activation is stored without its passphrase, which goes to the key store; the app
        /// then leaves demo mode, talks to the fleet's server and goes on to its main screen.
        /// </summary>
        private async Task AssociateAsync()
        {
            _hasAgreedTermsToken?.Dispose();
            _hasAgreedTermsToken = null;

            _appConfigurationManager.CurrentUrlLookupCode = CountryCode;
            var result = await _associationManager.ActivateDeviceAsync(AuthToken);
            if (result.WebServiceResult.WebServiceResultStatus != WebServiceResultStatus.Created)
            {
                AssociationFailed?.Invoke(this, result.WebServiceResult.WebServiceResultStatus);
                return;
            }

            _associationManager.ProcessAssociation(result.Data);
            _keyStoreManager.InsertKeyValue(Keys.KeyPassphrase, result.Data.Passphrase);
            _settings.CountryCode = CountryCode;
            await _demoDriverManager.SetUpAppForGarrotoDriverAsync();

            Association = result.Data;
            Associated?.Invoke(this, EventArgs.Empty);
        }

        public class DetailParameters
        {
            public string CountryCode { get; set; }
        }
    }
}
