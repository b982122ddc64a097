/*
 * Landing screen with two cards, one for the logbook and one for vehicle inspection, plus a
 * subtitle bound to the view model. OnAttach stores the hosting MainActivity before OnCreateView
 * runs. OnCreateView loads a view model if none was supplied, finds the views, binds them, and
 * wires the card clicks. Each click goes through ShowView. If a driver is logged in, ShowView runs
 * the view model's command. If not, it records the requested screen on the activity and starts
 * driver login.
 */
using System.Windows.Input;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.Activities;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Driver;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Fragments
{
    public class LandingPageFragment : BaseFragment<LandingPageViewModel>
    {
        private CardView _logbookButton;
        private CardView _vehicleInspectionButton;
        private MainActivity _mainActivity;

        public TextView AppSubtitle { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // When the fragment was not created through navigation, the view model is loaded here
            // with an empty request, so ViewModel is never null once the bindings and click
            // handlers below use it.
            if (ViewModel == null)
                ViewModel = (LandingPageViewModel)Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(typeof(LandingPageViewModel), null, null, null), null);

            var rootView = inflater.Inflate(Resource.Layout.LandingPageView, container, false);

            _logbookButton = rootView.FindViewById<CardView>(Resource.Id.btn_landing_logbook);
            _vehicleInspectionButton = rootView.FindViewById<CardView>(Resource.Id.btn_landing_vehicleinspection);
            AppSubtitle = rootView.FindViewById<TextView>(Resource.Id.app_subtitle);

            // AppSubtitle must already be found above, because the binding set attaches to
            // whatever reference the property holds when Apply runs.
            BindViewModel();
            Main.Current.LoadManagers();

            _logbookButton.Click += (s, e) => ShowView(ViewModel.ShowLogbookCommand, MainActivity.ScreenRequest.Logbook);
            _vehicleInspectionButton.Click += (s, e) => ShowView(ViewModel.ShowVehicleInspectionCommand, MainActivity.ScreenRequest.Inspection);

            return rootView;
        }

        /// <summary>
        /// The command is executed only when a current driver exists. Otherwise the command is
        /// skipped, the requested screen is stored on the activity first, and LoginDriver is called
        /// after it.
        /// </summary>
        private void ShowView(ICommand command, MainActivity.ScreenRequest screenRequest)
        {
            var driverManager = Mvx.Resolve<IDriverManager>();
            if (driverManager.CurrentDriver != null)
            {
                command.Execute(null);
                return;
            }

            _mainActivity.ScreenRequested = screenRequest;
            _mainActivity.LoginDriver();
        }

        public override void OnAttach(Context context)
        {
            // The cast throws if the host is not a MainActivity. The field is set here because
            // OnAttach precedes OnCreateView, so it is ready before any click can reach ShowView.
            _mainActivity = (MainActivity)context;
            base.OnAttach(context);
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<LandingPageFragment, LandingPageViewModel>();
            set.Bind(AppSubtitle).For(nameof(AppSubtitle.Text)).To(vm => vm.AppSubtitle);
            set.Apply();
        }
    }
}
