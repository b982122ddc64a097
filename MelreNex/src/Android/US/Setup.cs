/*
 * Configures MvvmCross for the Android app. It registers app-wide singletons in the IoC container,
 * supplies the core App, view presenter, debug trace and view-model assemblies, and adds custom
 * binding targets. InitializeFirstChance creates the TrackedMessenger, and LoadPlugins registers
 * that same instance again, so LoadPlugins relies on InitializeFirstChance having run first;
 * otherwise the field is still null. The presenter is registered under IEROADAndroidPresenter and
 * is also returned to the framework, so both share one object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using MelreNex.Android.US.Bindings;
using MelreNex.Android.US.Device;
using MelreNex.Android.US.Dialogs;
using MelreNex.Android.US.DriversAssistant;
using MelreNex.Android.US.FeatureToggles;
using MelreNex.Android.US.Http;
using MelreNex.Android.US.HelpOverlay;
using MelreNex.Android.US.Logbook;
using MelreNex.Android.US.ResourceLookup;
using MelreNex.Android.US.Settings;
using MelreNex.Android.US.Util;
using MelreNex.Android.US.ViewControllers;
using MelreNex.Core.US.Http;
using MelreNex.US;
using MelreNex.US.Animations;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.DemoDriver;
using MelreNex.US.Device;
using MelreNex.US.DeviceAssociation;
using MelreNex.US.DisplaySettings;
using MelreNex.US.Dialogs;
using MelreNex.US.DriversAssistant;
using MelreNex.US.FeatureToggle;
using MelreNex.US.FeatureToggles.GroupToggles;
using MelreNex.US.Http;
using MelreNex.US.HelpOverlays;
using MelreNex.US.Insights;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Messages;
using MelreNex.US.ResourceLookup;
using MelreNex.US.Settings;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Json;
using MvvmCross.Plugins.Messenger;
using MelreNex.US.Segment;

using Plugin.Settings;

namespace MelreNex.Android.US
{
	public class Setup
		: MvxAndroidSetup
	{
        private TrackedMessenger _trackedMessenger;
	    public Setup(Context applicationContext) 
			: base(applicationContext)
		{
		}

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            base.LoadPlugins(pluginManager);
            // Runs after base.LoadPlugins, so this is the last registration for IMvxMessenger and
            // replaces any that a loaded plugin made; later resolves return the tracked instance.
            Mvx.RegisterSingleton<IMvxMessenger>(_trackedMessenger);
        }

        protected override void InitializeFirstChance()
        {
            // One Logger instance is registered as ILogger and is also handed to TimerHolder, so
            // both use the same logger.
            var logger = new Logger();

            Mvx.RegisterSingleton<ILogger>(logger);

            Mvx.RegisterSingleton<ITimerHolder>(new TimerHolder(logger));

            Mvx.ConstructAndRegisterSingleton<IInsightsUtils, InsightsUtils>();

            // The assignment stores the messenger in the field within the same expression, so
            // SegmentSubscriber on the next line receives the registered instance.
            Mvx.RegisterSingleton<IMvxMessenger>(_trackedMessenger = new TrackedMessenger());
            // Registered under its concrete type, since no interface type argument is given.
            Mvx.RegisterSingleton(new SegmentSubscriber(_trackedMessenger));

            Mvx.ConstructAndRegisterSingleton<IHelpOverlayManager, HelpOverlayManager>();
            Mvx.ConstructAndRegisterSingleton<IHelpOverlayDefinitions, HelpOverlayDefinitions>();

            Mvx.RegisterSingleton<IWebServiceResponseHandler>(new WebServiceResponseHandler());

            Mvx.ConstructAndRegisterSingleton<IDialogService, DialogService>();
            Mvx.ConstructAndRegisterSingleton<IProgressDialogService, ProgressDialogService>();

            Mvx.ConstructAndRegisterSingleton<IAppConfigurationManager, AppConfigurationManager>();

            Mvx.ConstructAndRegisterSingleton<IFeatureToggleService, FeatureToggleService>();

            Mvx.ConstructAndRegisterSingleton<IAnimationTimings, AnimationTimings>();

            Mvx.RegisterSingleton<IStringResources>(new StringResources());

            Mvx.RegisterSingleton<ISettings>(new Settings.Settings());

            Mvx.RegisterSingleton(CrossSettings.Current);
            
            Mvx.RegisterSingleton<IDeviceInfo>(new DeviceInfo());

            // The base call comes after all the registrations above, so those services already
            // exist when the base setup continues.
            base.InitializeFirstChance();
        }

        protected override IEnumerable<Assembly> GetViewModelAssemblies()
		{
            // Union drops duplicates. If both view models live in one assembly, or the base
            // already returns it, that assembly is listed only once.
            return base.GetViewModelAssemblies().Union(new Assembly[] {
				typeof(DemoDriverSignUpViewModel).Assembly,
                typeof(AssociateDeviceViewModel).Assembly,
			});
		}

		protected override IMvxApplication CreateApp ()
		{
			return new Core.US.App();
		}

		protected override IMvxAndroidViewPresenter CreateViewPresenter()
		{
			var androidViewPresenter = new GARROTOAndroidPresenter();

			Mvx.RegisterSingleton<IEROADAndroidPresenter>(androidViewPresenter);

			return androidViewPresenter;
		}

		protected override IMvxTrace CreateDebugTrace()
		{
		    return new DebugTrace();
		}

        protected override void FillTargetFactories(MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);

            // Lets layouts bind a LinearLayout to a "BackgroundImage" target, which
            // StatusContainerCustomBinding handles; the next factory does the same for
            // "DeviceConnectivityStatus".
            registry.RegisterFactory(new MvvmCross.Binding.Bindings.Target.Construction.MvxCustomBindingFactory<LinearLayout>(
                "BackgroundImage",
                (layout) => new Bindings.StatusContainerCustomBinding(layout)));

            registry.RegisterFactory(new MvvmCross.Binding.Bindings.Target.Construction.MvxCustomBindingFactory<LinearLayout>(
                 "DeviceConnectivityStatus",
                 (layout) => new Bindings.DeviceConnectivityContainerCustomBinding(layout)));

			// Binds the Value property of the custom date picker through
			// PriroviaDatePickerValueTargetBinding; the time picker factory below follows the same
			// pattern.
			registry.RegisterFactory(new MvvmCross.Binding.Bindings.Target.Construction.MvxSimplePropertyInfoTargetBindingFactory(
				typeof(MVVMPriroviaExtensions.PriroviaDatePickerValueTargetBinding),
				typeof(MVVMPriroviaExtensions.PriroviaDatePicker),
				"Value"));

			registry.RegisterFactory(new MvvmCross.Binding.Bindings.Target.Construction.MvxSimplePropertyInfoTargetBindingFactory(
				typeof(MVVMPriroviaExtensions.PriroviaTimePickerValueTargetBinding),
				typeof(MVVMPriroviaExtensions.PriroviaTimePicker),
				"Value"));

            base.FillTargetFactories(registry);
        }
	}
}
