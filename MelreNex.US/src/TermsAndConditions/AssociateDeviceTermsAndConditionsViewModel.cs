/*
 * Terms screen shown while associating a device: Start reports the screen to Segment, and agreeing
 * publishes HasAgreedTermsAndConditionsMessage, then closes. It shows the same terms file as
 * TermsAndConditionsViewModel but does not record acceptance in AppSettings.
 */
using System.Windows.Input;
using MelreNex.US.MVVM;
using MelreNex.US.Segment;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.TermsAndConditions
{
    public class AssociateDeviceTermsAndConditionsViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _messenger;

        public ICommand _agreeOnTermsCommand;
        public ICommand AgreeOnTermsCommand => _agreeOnTermsCommand ?? (_agreeOnTermsCommand = new TrackedCommand(HandleAgreeButton));

        public AssociateDeviceTermsAndConditionsViewModel(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        public override void Start()
        {
            _messenger.Publish(new SegmentScreenMessage(this)
            {
                Screen = SegmentScreen.TermsAndConditionsAssociateDevice
            });
        }

        /// <summary>
        /// Publishing comes first so the agreement is sent before this view model asks to close;
        /// BackCommand also tracks its own run.
        /// </summary>
        private void HandleAgreeButton()
        {
            _messenger.Publish(new HasAgreedTermsAndConditionsMessage(this));
            BackCommand.Execute(null);
        }

        public string TermsAndConditionsFileName => TermsAndConditionsViewModel.TermsUSFileName;

        public class HasAgreedTermsAndConditionsMessage : MvxMessage
        {
            public HasAgreedTermsAndConditionsMessage(object sender) : base(sender)
            {
            }
        }
    }
}
