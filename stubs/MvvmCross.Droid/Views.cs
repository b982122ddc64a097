// Stand-in for MvvmCross's Android views (MvvmCross 4.x): the views container (view model ->
// activity, by the activity's typed ViewModel or by name, XViewModel -> XView or XActivity),
// the presenter that starts the activity of a view model and finishes it on close, the Mvx
// activities (plain, AppCompat, splash screen) that load their view model from the request
// that started them, the support-library Mvx fragments, and the Android binding context whose
// BindingInflate binds each view's MvxBind attribute ("Text Name; Click SaveCommand;
// Visibility AndroidVisibility(IsShown)" or "Visibility IsShown, Converter=AndroidVisibility"), and
// the bound lists MvxListView and MvxSpinner (ItemsSource, MvxItemTemplate, ItemClick, SelectedItem).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;

// Only imported by the app: a namespace exists in an assembly through its types.
namespace MvvmCross.Binding.Droid.Views
{
    internal static class Imported
    {
    }

    /// <summary>
    /// A list bound to a collection (ItemsSource): each row is its MvxItemTemplate layout bound to
    /// the item, or the item's text; a tap on a row runs the ItemClick command with the item.
    /// </summary>
    public class MvxListView : Android.Widget.ListView
    {
        private System.Collections.IEnumerable _itemsSource;

        public MvxListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var template = attrs?.GetAttributeValue(null, "MvxItemTemplate");
            ItemTemplateId = template == null ? 0 : ResourceTable.Id("layout", template.Split('/').Last());
            base.ItemClick += (s, e) =>
            {
                var item = _itemsSource?.Cast<object>().ElementAtOrDefault(e.Position);
                if (ItemClick != null && ItemClick.CanExecute(item))
                    ItemClick.Execute(item);
            };
        }

        public int ItemTemplateId { get; set; }

        public new System.Windows.Input.ICommand ItemClick { get; set; }

        public System.Collections.IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                // The list copies the items when ItemsSource is set, so later adds or removes in
                // an observable collection do not show until ItemsSource is set again, unlike
                // MvvmCross, whose adapter follows the collection's CollectionChanged events.
                Adapter = new ItemsAdapter(this, value?.Cast<object>().ToList() ?? new List<object>());
            }
        }

        internal sealed class ItemsAdapter : Android.Widget.BaseAdapter
        {
            private readonly MvxListView _list;
            private readonly List<object> _items;

            public ItemsAdapter(MvxListView list, List<object> items)
            {
                _list = list;
                _items = items;
            }

            public override int Count => _items.Count;
            public override Java.Lang.Object GetItem(int position) => null;
            public override long GetItemId(int position) => position;

            /// <summary>
            /// A new row view is built and bound on every call and convertView is ignored, unlike
            /// the MvvmCross adapter, which reuses the recycled row view and only rebinds its data
            /// context.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
                => _list.ItemTemplateId == 0
                    ? new Android.Widget.TextView(_list.Context) { Text = _items[position]?.ToString() }
                    : new MvxAndroidBindingContext(() => _list.Context, _items[position]).BindingInflate(_list.ItemTemplateId, null, false);
        }
    }

    /// <summary>A choice of the items of ItemsSource: the row tapped becomes the SelectedItem.</summary>
    public class MvxSpinner : MvxListView
    {
        private object _selectedItem;

        /// <summary>
        /// In this stub the spinner is a list whose tapped row becomes SelectedItem, unlike
        /// MvvmCross, whose MvxSpinner is an Android Spinner that sets SelectedItem from its
        /// ItemSelected event.
        /// </summary>
        public MvxSpinner(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            ((Android.Widget.AdapterView)this).ItemClick += (s, e) => SelectedItem = ItemsSource?.Cast<object>().ElementAtOrDefault(e.Position);
        }

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                    return;
                _selectedItem = value;
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedItemChanged;
    }
}

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContextOwner : IMvxBindingContextOwner
    {
    }

    /// <summary>A binding context that inflates layouts and binds their MvxBind attributes.</summary>
    public class MvxAndroidBindingContext : MvxBindingContext
    {
        private readonly Func<Context> _context;

        public MvxAndroidBindingContext(Func<Context> context, object dataContext)
            : base(dataContext)
        {
            _context = context;
        }

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflater.From(_context());
            var factory = new BindingFactory(inflater);
            inflater.Factory = factory;
            var view = inflater.Inflate(resourceId, viewGroup, attachToRoot);
            foreach (var (target, text) in factory.Bindings)
                foreach (var description in Parse(text))
                    RegisterBinding(target, description);
            return view;
        }

        private static readonly Regex Tibet = new Regex(@"^(\w+)\((.*?)(?:,\s*'?([^']*)'?)?\)$");

        /// <summary>The bindings of one MvxBind attribute.</summary>
        public static IEnumerable<MvxBindingDescription> Parse(string text)
        {
            foreach (var entry in text.Split(';').Select(e => e.Trim()).Where(e => e.Length > 0))
            {
                var space = entry.IndexOf(' ');
                var description = new MvxBindingDescription { TargetName = space < 0 ? entry : entry.Substring(0, space) };
                var source = space < 0 ? string.Empty : entry.Substring(space + 1).Trim();
                var converted = Tibet.Match(source);
                if (converted.Success)
                {
                    description.ConverterName = converted.Groups[1].Value;
                    description.SourcePath = converted.Groups[2].Value.Trim();
                    description.ConverterParameter = converted.Groups[3].Success ? converted.Groups[3].Value : null;
                }
                else
                {
                    var parts = source.Split(',').Select(p => p.Trim()).ToList();
                    description.SourcePath = parts[0];
                    // Only the Converter, ConverterParameter and Mode options are read here.
                    // Others, such as FallbackValue, are dropped without a trace, unlike
                    // MvvmCross's binding parser, which applies them.
                    foreach (var option in parts.Skip(1).Select(p => p.Split('=')).Where(o => o.Length == 2))
                    {
                        var value = option[1].Trim().Trim('\'');
                        switch (option[0].Trim())
                        {
                            case "Converter": description.ConverterName = value; break;
                            case "ConverterParameter": description.ConverterParameter = value; break;
                            case "Mode": description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value); break;
                        }
                    }
                }
                yield return description;
            }
        }

        private sealed class BindingFactory : Java.Lang.Object, LayoutInflater.IFactory
        {
            private readonly LayoutInflater _inflater;

            public BindingFactory(LayoutInflater inflater)
            {
                _inflater = inflater;
            }

            public List<(View View, string Text)> Bindings { get; } = new List<(View, string)>();

            public View OnCreateView(string name, Context context, IAttributeSet attrs)
            {
                var view = _inflater.CreateView(name, null, attrs);
                var bind = attrs.GetAttributeValue(null, "MvxBind");
                if (!string.IsNullOrWhiteSpace(bind))
                    Bindings.Add((view, bind));
                return view;
            }
        }
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        /// <summary>Inflates the layout into the view group (when given) and binds it to the owner's view model.</summary>
        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => owner.BindingInflate(resourceId, viewGroup, viewGroup != null);

        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => ((MvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
    }
}

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidView : IMvxAndroidBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>View model types to activity types, found in the view and view model assemblies.</summary>
    public class MvxAndroidViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _views = new Dictionary<Type, Type>();

        public MvxAndroidViewsContainer(IEnumerable<Assembly> viewAssemblies, IEnumerable<Assembly> viewModelAssemblies)
        {
            var viewModels = viewModelAssemblies.SelectMany(a => a.GetTypes())
                .Where(t => typeof(IMvxViewModel).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var view in viewAssemblies.SelectMany(a => a.GetTypes()).Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var typed = view.GetProperties().Where(p => p.Name == "ViewModel").Select(p => p.PropertyType)
                    .FirstOrDefault(t => typeof(IMvxViewModel).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract);
                var name = Regex.Replace(view.Name, "(View|Activity)$", string.Empty) + "ViewModel";
                var viewModel = typed ?? (viewModels.TryGetValue(name, out var byName) ? byName : null);
                if (viewModel != null && !_views.ContainsKey(viewModel))
                    _views[viewModel] = view;
            }
        }

        public Type GetViewType(Type viewModelType)
            => _views.TryGetValue(viewModelType, out var view) ? view : throw new KeyNotFoundException("Could not find view for " + viewModelType);

        public Type GetViewModelType(Type viewType) => _views.FirstOrDefault(v => v.Value == viewType).Key;
    }

    /// <summary>The requests that started activities, handed over through an intent extra.</summary>
    public static class MvxAndroidViewModelRequests
    {
        public const string ExtraKey = "MvxLaunchData";
        private static readonly Dictionary<string, MvxViewModelRequest> Pending = new Dictionary<string, MvxViewModelRequest>();

        /// <summary>
        /// The request stays in a static dictionary in this process and only its key goes into the
        /// extra. MvvmCross instead writes the serialized request into the extra, so here a request
        /// is lost if the process is recreated before the activity starts.
        /// </summary>
        public static Intent CreateIntent(MvxViewModelRequest request)
        {
            var intent = new Intent(Application.Context, Mvx.Resolve<IMvxViewsContainer>().GetViewType(request.ViewModelType));
            var key = Guid.NewGuid().ToString("N");
            lock (Pending)
                Pending[key] = request;
            return intent.PutExtra(ExtraKey, key);
        }

        /// <summary>Loads the view model of a view that has none: from its request, else its own type.</summary>
        internal static void LoadViewModel(IMvxAndroidView view, Intent intent)
        {
            if (view.ViewModel != null)
                return;
            MvxViewModelRequest request = null;
            var key = intent?.GetStringExtra(ExtraKey);
            if (key != null)
                lock (Pending)
                    Pending.Remove(key, out request);
            var viewModelType = request?.ViewModelType ?? Mvx.Resolve<MvxAndroidViewsContainer>().GetViewModelType(view.GetType());
            if (viewModelType != null)
                view.ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request ?? new MvxViewModelRequest(viewModelType, null, null, null), null);
        }

        internal static void Destroyed(IMvxAndroidView view, Activity activity)
        {
            if (activity.IsFinishing)
                (view.ViewModel as MvxViewModel)?.Destroy();
        }
    }

    /// <summary>Starts the activity of a view model; closing finishes the top activity when it shows that view model.</summary>
    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        protected Activity Activity => AndroidDevice.CurrentActivity;

        public virtual void Show(MvxViewModelRequest request) => Show(MvxAndroidViewModelRequests.CreateIntent(request));

        protected virtual void Show(Intent intent)
        {
            var activity = Activity;
            if (activity == null)
            {
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            else
            {
                activity.StartActivity(intent);
            }
        }

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxClosePresentationHint close)
                Close(close.ViewModelToClose);
            else
                MvxBindingTrace.Trace("Hint ignored {0}", hint.GetType().Name);
        }

        public virtual void Close(IMvxViewModel viewModel)
        {
            var activity = Activity;
            if (activity is IMvxAndroidView view && view.ViewModel == viewModel)
                activity.Finish();
            else
                MvxBindingTrace.Trace("Ignoring close for view model {0}: the top activity does not show it", viewModel?.GetType().Name);
        }
    }

    public abstract class MvxActivity : Activity, IMvxAndroidView
    {
        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(() => this, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => BindingContext.DataContext as IMvxViewModel;
            set => BindingContext.DataContext = value;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            MvxAndroidViewModelRequests.LoadViewModel(this, Intent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            MvxAndroidViewModelRequests.Destroyed(this, this);
        }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    /// <summary>Runs the app's Setup when created and starts the app when first resumed.</summary>
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        private static bool _started;

        internal static void Reset() => _started = false;
        private readonly int _resourceId;

        protected MvxSplashScreenActivity(int resourceId = 0)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Setup runs synchronously on the UI thread before the activity is created. MvvmCross
            // instead initializes from the splash screen in the background and navigates only once
            // initialization completes.
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            base.OnCreate(bundle);
            if (_resourceId != 0)
                SetContentView(_resourceId);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_started)
                return;
            _started = true;
            TriggerFirstNavigate();
        }

        protected virtual void TriggerFirstNavigate() => Mvx.Resolve<IMvxAppStart>().Start();
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    using MvvmCross.Droid.Views;

    public abstract class MvxAppCompatActivity : Android.Support.V7.App.AppCompatActivity, IMvxAndroidView
    {
        protected MvxAppCompatActivity()
        {
            BindingContext = new MvxAndroidBindingContext(() => this, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => BindingContext.DataContext as IMvxViewModel;
            set => BindingContext.DataContext = value;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            MvxAndroidViewModelRequests.LoadViewModel(this, Intent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            MvxAndroidViewModelRequests.Destroyed(this, this);
        }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));
    }

    public abstract class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}

namespace MvvmCross.Droid.Support.V7.Fragging.Fragments
{
    using MvvmCross.Droid.Views;

    /// <summary>A support fragment bound to its view model; its view model goes away with it.</summary>
    public class MvxFragment : Android.Support.V4.App.Fragment, IMvxAndroidView
    {
        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(() => Activity, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => BindingContext?.DataContext as IMvxViewModel;
            set
            {
                this.EnsureBindingContextIsSet(null);
                BindingContext.DataContext = value;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            (ViewModel as MvxViewModel)?.Destroy();
        }
    }

    public abstract class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public static class MvxFragmentExtensions
    {
        public static void EnsureBindingContextIsSet(this MvxFragment fragment, Bundle savedInstanceState)
        {
            if (fragment.BindingContext == null)
                fragment.BindingContext = new MvxAndroidBindingContext(() => fragment.Activity, null);
        }
    }
}
