/*
 * Extends the MvvmCross Android presenter with per-view-model fragment hosts, activity transition
 * animations and a navigation hint that clears the back stack. Fragment hosts registered through
 * Register get the first chance to show or close their view model; otherwise the base presenter
 * handles it. Show(Intent) and Close apply enter and exit animations taken from
 * ActivityTransitionAttribute on activity classes, which are found by simple name in a map built
 * once from this assembly. Names of single-instance view models are recorded when shown and
 * removed when closed, guarded by one lock.
 */
using Android.App;
using Android.Content;
using MelreNex.Android.US.Activities;
using MelreNex.Core.US.Attributes;
using MelreNex.US.MVVM;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MelreNex.Android.US.ViewControllers
{
    public class GARROTOAndroidPresenter : MvxAndroidViewPresenter, IEROADAndroidPresenter
    {
        private readonly List<string> _visibleViewModels;
        private readonly Dictionary<string, Type> _assemblyTypes;
        private readonly object _lock = new object();
        public GARROTOAndroidPresenter()
        {
            _visibleViewModels = new List<string>();
            // The map is keyed by simple class name, so two Activity subclasses sharing a name
            // would make ToDictionary throw here.
            _assemblyTypes = Assembly.GetAssembly(GetType()).GetTypes()
                .Where(t => t.IsSubclassOf(typeof(Activity)))
                .ToDictionary(t => t.Name, t => t);
        }

        public override void Show(MvxViewModelRequest request)
        {
            object[] attributes = request.ViewModelType.GetCustomAttributes(typeof(IsSingleInstanceViewModelAttribute), true).OfType<IsSingleInstanceViewModelAttribute>().ToArray();
            IFragmentHost host;
            // A registered host that reports it showed the fragment ends the request. A host that
            // returns false falls through to normal activity navigation.
            if (_fragmentHosts.TryGetValue(request.ViewModelType, out host))
            {
                if (host.ShowFragmentViewModel(request))
                {
                    return;
                }
            }
            if (attributes.Any())
            {
                lock (_lock)
                {
                    if (!_visibleViewModels.Contains(request.ViewModelType.Name))
                        _visibleViewModels.Add(request.ViewModelType.Name);
                }
                
                base.Show(request);
            }
            else base.Show(request);
        }

        protected override void Show(Intent intent)
        {
            // Captured before base.Show, because the transition must be applied to the activity
            // being left.
            var previousActivity = Activity;

            base.Show(intent);

            if (previousActivity != null)
            {
                // The resolved class name is cut to its last dot-separated segment to match the
                // map keys; for example, "a.b.LoginActivity" becomes "LoginActivity".
                string className = intent.ResolveActivity(previousActivity.PackageManager).ClassName.Split('.').Last();
                Type type;
                if (_assemblyTypes.TryGetValue(className, out type))
                {
                    var attribute = type.GetCustomAttributes(typeof(ActivityTransitionAttribute), true).OfType<ActivityTransitionAttribute>().FirstOrDefault();
                    if (attribute != null)
                        previousActivity.OverridePendingTransition(attribute.ShowActivityEnterTransition, attribute.ShowActivityExitTransition);
                }
            }
        }

        public override void Close(IMvxViewModel viewModel)
        {
            // Captured first so the finish animation is applied to the activity being closed.
            var currentActivity = Activity;

            base.Close(viewModel);

            var attribute = currentActivity?.GetType().GetCustomAttributes(typeof(ActivityTransitionAttribute), true).OfType<ActivityTransitionAttribute>().FirstOrDefault();
            if (attribute != null)
                currentActivity.OverridePendingTransition(attribute.FinishActivityEnterTransition, attribute.FinishActivityExitTransition);
        }

        public override void ChangePresentation(MvxPresentationHint hint)
        {
            lock (_lock)
            {

                var showViewHn = hint as ShowViewModelWithoutBackStackPresentationHint;
                if (showViewHn != null)
                {
                    var viewsContainer = Mvx.Resolve<IMvxViewsContainer>();
                    var type = viewsContainer.GetViewType(showViewHn.ViewModelType);
                    var intent = new Intent(Activity, type);

                    // ClearTask together with NewTask makes the started activity the root of a
                    // fresh task, discarding the existing back stack.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.ClearTask);
                    intent.AddFlags(ActivityFlags.NewTask);
                    Activity.StartActivity(intent);
                }
                else
                {
                    var closeViewHn = hint as MvxClosePresentationHint;

                    if (closeViewHn != null)
                    {
                        IFragmentHost host;
                        // A host that owns the closed view model closes its fragment and returns
                        // early, skipping the base close.
                        if (_fragmentHosts.TryGetValue(closeViewHn.ViewModelToClose.GetType(), out host))
                        {
                            host.CloseFragmentViewModel();
                            return;
                        }
                    }

                    base.ChangePresentation(hint);

                    if (closeViewHn != null)
                    {
                        var type = closeViewHn.ViewModelToClose.GetType();
                        _visibleViewModels.Remove(type.Name);
                    }
                }
            }
        }

        private Dictionary<Type, IFragmentHost> _fragmentHosts = new Dictionary<Type, IFragmentHost>();
        public void Register(Type viewModelType, IFragmentHost host)
        {
            // A later registration for the same view model type replaces the earlier host.
            _fragmentHosts[viewModelType] = host;
        }
    }
}
