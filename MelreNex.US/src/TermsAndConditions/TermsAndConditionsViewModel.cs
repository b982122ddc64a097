/*
 * General terms screen: Start reports the screen to Segment, agreeing stores acceptance in
 * AppSettings and closes, and the demo driver state picks which terms file to show and whether to
 * ask for agreement.
 */
using System.Windows.Input;
using MelreNex.US.DemoDriver;
using MelreNex.US.MVVM;
using MelreNex.US.Segment;
using MelreNex.US.Settings;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

using SegmentScreen = MelreNex.US.Segment.SegmentScreen;

namespace MelreNex.US.TermsAndConditions
{
    public class TermsAndConditionsViewModel : BaseViewModel
    {
        private readonly IDemoDriverManager _demoDriverManager;
        internal const string TermsUSFileName = "termsna.html";
        internal const string TermsDemoDriverFileName = "demodriver_termsconditions.html";

        public ICommand _agreeOnTermsCommand;
        public ICommand AgreeOnTermsCommand => _agreeOnTermsCommand ?? (_agreeOnTermsCommand = new TrackedCommand(HandleAgreeButton));

        public TermsAndConditionsViewModel(IDemoDriverManager demoDriverManager)
        {
            _demoDriverManager = demoDriverManager;
        }

        private void HandleAgreeButton()
        {
            // Stored before closing, so later reads of ShouldPromptForAgreeingTerms return false.
            AppSettings.TermsHadBeenAccepted = true;
            BackCommand.Execute(null);
        }

        public override void Start()
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new SegmentScreenMessage(this)
            {
                Screen = SegmentScreen.TermsAndConditions
            });
        }

        /// <summary>
        /// Demo drivers are never asked, and others only until acceptance is stored; a non-demo
        /// driver who has accepted gets false.
        /// </summary>
        public bool ShouldPromptForAgreeingTerms => !_demoDriverManager.IsDemoDriver && !AppSettings.TermsHadBeenAccepted;

        public string TermsAndConditionsFileName => _demoDriverManager.IsDemoDriver ? TermsDemoDriverFileName : TermsUSFileName;
    }
}
