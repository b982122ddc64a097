/*
 * Two web-view fragments share one layout. TermsAndConditionsView builds its view model through
 * IoC in OnCreate, then in OnCreateView binds the web view's asset file, the visibility of the
 * agree-button frame, and the agree command. LogbookHelpView uses no bindings: it loads a help URL
 * string resource into the same web view, with its own client. It also sets up back-key handling
 * to walk back through the web history before leaving the screen.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.Controls;
using MelreNex.Android.Utils;
using MelreNex.Core.US.Utils.Controls.TermsAndConditions;
using MelreNex.US.TermsAndConditions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.Fragging.Fragments;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Fragments
{
    public class TermsAndConditionsView : BaseFragment<TermsAndConditionsViewModel>
    {
        private BindableWebView _webview;
        private FrameLayout _buttonFrame;
        private Button _agreeButton;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The view model is created here rather than by navigation. The binding context is set
            // right after, so the bindings made in OnCreateView have a source.
            ViewModel = Mvx.IocConstruct<TermsAndConditionsViewModel>();

            this.EnsureBindingContextIsSet(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var rootView = inflater.Inflate(Resource.Layout.TermsAndConditionsView, container, false);

            _webview = rootView.FindViewById<BindableWebView>(Resource.Id.TermsAndConditionsWebView);
            _agreeButton = rootView.FindViewById<Button>(Resource.Id.btnTermsAndConditionsUsAgree);
            _buttonFrame = rootView.FindViewById<FrameLayout>(Resource.Id.terms_and_conditions_button_hider);

            BindMvxModels();

            return rootView;
        }

        private void BindMvxModels()
        {
            var set = this.CreateBindingSet<TermsAndConditionsView, TermsAndConditionsViewModel>();

            set.Bind(_webview)
                .For(v => v.AssestsUrl)
                .To(vm => vm.TermsAndConditionsFileName);

            // The "AndroidVisibility" converter turns the view model's prompt flag into a
            // visibility for the frame that holds the agree button.
            set.Bind(_buttonFrame)
                .For(v => v.Visibility)
                .To(vm => vm.ShouldPromptForAgreeingTerms)
                .WithConversion("AndroidVisibility");

            // Binding to the "Click" event lets the agree button execute AgreeOnTermsCommand
            // without a handler in this class.
            set.Bind(_agreeButton)
                .For("Click")
                .To(vm => vm.AgreeOnTermsCommand);

            set.Apply();
        }
    }

    public class LogbookHelpView : BaseFragment<MelreNex.US.Help.HelpViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Reuses the terms layout only for its web view. Nothing in this class binds its other
            // views.
            var rootView = inflater.Inflate(Resource.Layout.TermsAndConditionsView, container, false);

            SetupWebView(rootView);

            return rootView;
        }

        private void SetupWebView(View rootView)
        {
            var webview = (BindableWebView)rootView.FindViewById(Resource.Id.TermsAndConditionsWebView);
            SetupWebViewPressEvents(webview);
            // The client is given both the web view and the activity. It is attached before
            // LoadUrl so it applies from the first page.
            webview.SetWebViewClient(
                new MelreNex.Android.US.Controls.Web.LogbookWebViewClient(webview, Activity));
            webview.LoadUrl(Resources.GetString(Resource.String.help_url));
        }

        private void SetupWebViewPressEvents(global::Android.Webkit.WebView webview)
        {
            // Long presses are turned off on the web view. Key events that are not Back are left
            // alone.
            webview.LongClickable = false;
            webview.KeyPress += (sender, args) =>
            {
                // Only key-down is acted on. Otherwise a single press, which sends both down and
                // up, would step back twice.
                if(args.Event.Action != KeyEventActions.Down)
                    return;
                
                var keyCode = args.KeyCode;
                if (keyCode != Keycode.Back)
                    return;
                
                // Steps back through the web history first and leaves the screen through the
                // activity only when there is no earlier page.
                if(webview.CanGoBack())
                    webview.GoBack();
                else Activity.OnBackPressed();
            };
        }
    }
}
