// Stand-in for MvvmCross.Droid.Platform (MvvmCross 4.x): the Android setup that starts
// MvvmCross in its order (IoC, the app's first-chance registrations, trace, plugins, view model
// loader, the app, the views container, the presenter with the main-thread dispatcher, then the
// binding target factories), the singleton that finds and runs the app's Setup once, and the
// dispatcher over the device's main-thread queue.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Runtime;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Messenger;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AndroidHost")]

// Only imported by the app: a namespace exists in an assembly through its types.
namespace MvvmCross.Plugins.Json
{
    internal static class Imported
    {
    }
}

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; }

        public virtual void Initialize()
        {
            if (MvxSimpleIoCContainer.Instance == null)
                MvxSimpleIoCContainer.Initialize();
            InitializeFirstChance();
            Mvx.RegisterSingleton<IMvxTrace>(CreateDebugTrace());
            LoadPlugins(new MvxPluginManager());
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());

            var app = CreateApp();
            Mvx.RegisterSingleton<IMvxApplication>(app);
            app.Initialize();

            var views = new MvxAndroidViewsContainer(GetViewAssemblies(), GetViewModelAssemblies());
            Mvx.RegisterSingleton<IMvxViewsContainer>(views);
            Mvx.RegisterSingleton(views);

            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());

            var registry = new MvxTargetBindingFactoryRegistry();
            FillTargetFactories(registry);
            Mvx.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual IMvxTrace CreateDebugTrace() => new MvxDebugTrace();

        /// <summary>Loads the Messenger plugin, the one plugin the app uses.</summary>
        public virtual void LoadPlugins(IMvxPluginManager pluginManager)
        {
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }

        protected abstract IMvxApplication CreateApp();

        /// <summary>The assembly of the app (CreateApp's class).</summary>
        protected virtual IEnumerable<Assembly> GetViewModelAssemblies() => new[] { Mvx.Resolve<IMvxApplication>().GetType().Assembly };

        /// <summary>The assembly of the Setup class, where the activities are.</summary>
        protected virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter();

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        private sealed class MvxDebugTrace : IMvxTrace
        {
            public void Trace(MvxTraceLevel level, string tag, Func<string> message) => Trace(level, tag, message());

            public void Trace(MvxTraceLevel level, string tag, string message) => System.Diagnostics.Debug.WriteLine($"{tag}:{level}:{message}");

            public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
                => Trace(level, tag, args == null || args.Length == 0 ? message : string.Format(message, args));
        }
    }

    public class MvxPluginManager : IMvxPluginManager
    {
    }

    /// <summary>Finds the app's Setup (the MvxAndroidSetup subclass) and initializes it once.</summary>
    public sealed class MvxAndroidSetupSingleton
    {
        private static readonly object Lock = new object();
        private static MvxAndroidSetupSingleton _instance;
        private readonly Context _context;
        private MvxAndroidSetup _setup;

        private MvxAndroidSetupSingleton(Context context)
        {
            _context = context;
        }

        /// <summary>A new process: Setup runs again.</summary>
        internal static void Reset()
        {
            lock (Lock)
                _instance = null;
            MvxSplashScreenActivity.Reset();
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
                return _instance ?? (_instance = new MvxAndroidSetupSingleton(applicationContext));
        }

        public MvxAndroidSetup EnsureInitialized()
        {
            lock (Lock)
            {
                if (_setup != null)
                    return _setup;
                var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .FirstOrDefault(t => typeof(MvxAndroidSetup).IsAssignableFrom(t) && !t.IsAbstract)
                    ?? throw new InvalidOperationException("The app has no Setup class");
                _setup = (MvxAndroidSetup)Activator.CreateInstance(type, _context);
                _setup.Initialize();
                return _setup;
            }
        }
    }

    /// <summary>Runs actions on the device's main thread: at once when already on it.</summary>
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            AndroidDevice.RunOnMainThread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e) when (maskExceptions)
                {
                    MvxBindingTrace.Trace("Exception masked in main thread action: {0}", e);
                }
            });
            return true;
        }
    }
}
