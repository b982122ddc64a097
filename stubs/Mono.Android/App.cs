// Stand-in for Mono.Android's Android.App, Android.Content (+PM, Res), Android.OS and
// Android.Preferences: activities with their lifecycle and results on the device's activity
// stack, the application, services and IntentService, intents and bundles, broadcast receivers,
// shared preferences kept as JSON files in the app's data folder, resources read from the app's
// Resources folder, AsyncTask and the main-thread Handler, dialogs written to the output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>
    /// Imitates the Android app-framework classes the app builds against, passing device-level
    /// effects such as starting activities and services, broadcasting, posting to the main thread
    /// and writing output to AndroidDevice; comments below mark only where it behaves differently
    /// from Android.
    /// </summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleDropDownItem1Line = 17367050;
        }
    }
}

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    public enum StartCommandFlags
    {
        None = 0,
        Redelivery = 1,
        Retry = 2
    }

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;
    }

    public class Application : ContextWrapper
    {
        private static Application _current;

        /// <summary>The app's own application class replaces a plain one made before it.</summary>
        public Application()
        {
            if (_current == null || _current.GetType() == typeof(Application))
                _current = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
            : this()
        {
        }

        /// <summary>The application instance: the app's own class once the host has created it.</summary>
        public static Context Context => _current ?? (_current = new Application());

        public virtual void OnCreate()
        {
        }

        private static readonly List<IActivityLifecycleCallbacks> LifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => LifecycleCallbacks.Add(callback);

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => LifecycleCallbacks.Remove(callback);

        internal static void Notify(Action<IActivityLifecycleCallbacks> call) => LifecycleCallbacks.ToList().ForEach(call);

        internal static void ResetProcess()
        {
            _current = null;
            LifecycleCallbacks.Clear();
            lock (SystemServices)
                SystemServices.Clear();
            SharedPreferences.CloseAll();
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }

    public class Activity : ContextWrapper
    {
        private enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

        private State _state;
        private int _requestCode = -1;
        private object _resultTarget;
        private Result _resultCode = Result.Canceled;
        private Intent _resultData;
        private Window _window;

        public virtual Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed => _state == State.Destroyed;
        public virtual Window Window => _window ?? (_window = new Window(this));
        public virtual IWindowManager WindowManager => new WindowManager();
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        private FragmentManager _fragmentManager;
        public FragmentManager FragmentManager => _fragmentManager ?? (_fragmentManager = new FragmentManager(this));
        internal bool NoHistory => GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true;

        internal void Launch(Intent intent, int requestCode, object resultTarget)
        {
            Intent = intent;
            _requestCode = requestCode;
            _resultTarget = resultTarget;
        }

        internal void PerformCreate()
        {
            _state = State.Created;
            // OnCreate always gets a null bundle here and this lifecycle never calls
            // OnSaveInstanceState, whereas Android passes saved state to a recreated activity and
            // calls OnSaveInstanceState as it stops.
            OnCreate(null);
            PerformResume();
        }

        internal void PerformResume()
        {
            if (IsFinishing || _state == State.Resumed)
                return;
            if (_state != State.Started && _state != State.Paused)
            {
                if (_state == State.Stopped)
                    OnRestart();
                OnStart();
                Application.Notify(c => c.OnActivityStarted(this));
            }
            _state = State.Resumed;
            OnResume();
            Application.Notify(c => c.OnActivityResumed(this));
        }

        internal void PerformPause()
        {
            if (_state != State.Resumed)
                return;
            _state = State.Paused;
            OnPause();
            Application.Notify(c => c.OnActivityPaused(this));
        }

        internal void PerformStop()
        {
            PerformPause();
            if (_state != State.Paused && _state != State.Started)
                return;
            _state = State.Stopped;
            OnStop();
            Application.Notify(c => c.OnActivityStopped(this));
        }

        internal void PerformDestroy()
        {
            PerformStop();
            _state = State.Destroyed;
            OnDestroy();
            Application.Notify(c => c.OnActivityDestroyed(this));
        }

        internal void DeliverResult()
        {
            if (_requestCode < 0)
                return;
            if (_resultTarget is Android.Support.V4.App.Fragment fragment)
                fragment.OnActivityResult(_requestCode, (int)_resultCode, _resultData);
            else if (_resultTarget is Activity activity)
                activity.OnActivityResult(_requestCode, _resultCode, _resultData);
        }

        protected virtual void OnCreate(Bundle savedInstanceState) => Application.Notify(c => c.OnActivityCreated(this, savedInstanceState));

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>Builds the options menu and selects the item with this id, as a tap on it does.</summary>
        public bool PerformOptionsItem(int itemId)
        {
            var menu = new Menu();
            OnCreateOptionsMenu(menu);
            CreateFragmentMenus(menu);
            var item = menu.FindItem(itemId);
            return item != null && item.IsVisible && (OnOptionsItemSelected(item) || FragmentOptionsItemSelected(item));
        }

        internal virtual void CreateFragmentMenus(IMenu menu)
        {
        }

        internal virtual bool FragmentOptionsItemSelected(IMenuItem item) => false;

        public virtual void SetContentView(int layoutResID)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Window.Content.RemoveAllViews();
            Window.Content.AddView(view);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>
        /// Always reports success; Android returns false for a feature it does not support.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        public virtual void SetFinishOnTouchOutside(bool finish)
        {
        }

        public virtual void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            _resultCode = resultCode;
            _resultData = data;
        }

        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            AndroidDevice.Finished(this);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidDevice.StartActivity(intent, requestCode, this);

        public void RunOnUiThread(Action action) => AndroidDevice.RunOnMainThread(action);
    }

    public abstract class Service : ContextWrapper
    {
        private int _startId;

        internal virtual void Start(Intent intent) => OnStartCommand(intent, StartCommandFlags.None, ++_startId);

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnDestroy()
        {
        }

        public abstract IBinder OnBind(Intent intent);

        public void StopSelf() => AndroidDevice.StopService(GetType());
    }

    /// <summary>Handles each start's intent in turn on a worker thread, then stops itself.</summary>
    public abstract class IntentService : Service
    {
        private Task _work = Task.CompletedTask;
        private int _pending;

        /// <summary>
        /// The name is ignored; Android uses it to name the service's worker thread.
        /// </summary>
        protected IntentService(string name)
        {
        }

        /// <summary>
        /// Android runs each intent on one worker thread and stops with the start id of the last
        /// one handled; here intents run as chained tasks and StopSelf runs when the pending count
        /// reaches zero.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            lock (this)
            {
                _pending++;
                _work = _work.ContinueWith(_ =>
                {
                    try
                    {
                        OnHandleIntent(intent);
                    }
                    catch (Exception e)
                    {
                        AndroidDevice.Post(() => throw new InvalidOperationException(GetType().Name + " failed", e));
                    }
                    lock (this)
                    {
                        if (--_pending == 0)
                            StopSelf();
                    }
                });
            }
            return StartCommandResult.NotSticky;
        }

        public override IBinder OnBind(Intent intent) => null;

        protected abstract void OnHandleIntent(Intent intent);
    }

    /// <summary>The framework fragment; only preference screens use it.</summary>
    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }
    }

    /// <summary>The framework fragments of an activity: each replaces the one before it.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly Activity _activity;

        internal FragmentManager(Activity activity)
        {
            _activity = activity;
        }

        public Fragment Current { get; private set; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Replace(Fragment fragment)
        {
            Current = fragment;
            fragment.Activity = _activity;
            fragment.OnCreate(null);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private Fragment _fragment;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// The container id is ignored, so no fragment view is placed anywhere, unlike Android,
        /// which puts the fragment's view in that container.
        /// </summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _fragment = fragment;
            return this;
        }

        /// <summary>
        /// Runs the replacement at once and returns 0, whereas Android schedules the commit on the
        /// main thread and returns a negative number when nothing was added to the back stack.
        /// </summary>
        public int Commit()
        {
            _manager.Replace(_fragment);
            return 0;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1
    }

    /// <summary>A dialog is written to the output when shown; the host sees the showing ones.</summary>
    public class Dialog : Java.Lang.Object
    {
        private static readonly List<Dialog> ShowingDialogs = new List<Dialog>();

        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (ShowingDialogs)
                    return ShowingDialogs.ToList();
            }
        }

        protected virtual string Describe() => GetType().Name;

        internal string Description => Describe();

        public virtual void Show()
        {
            lock (ShowingDialogs)
                ShowingDialogs.Add(this);
            IsShowing = true;
            AndroidDevice.Write("dialog", Describe());
        }

        internal event Action Dismissed;

        public event EventHandler CancelEvent;

        /// <summary>Whether Back cancels the dialog.</summary>
        internal bool IsCancelable { get; private set; } = true;

        public void SetCancelable(bool flag) => IsCancelable = flag;

        /// <summary>Dismisses the dialog as Back does, and tells its cancel listeners.</summary>
        public virtual void Cancel()
        {
            if (!IsShowing)
                return;
            Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }

        internal static void DismissAll()
        {
            lock (ShowingDialogs)
                ShowingDialogs.Clear();
        }

        public virtual void Dismiss()
        {
            lock (ShowingDialogs)
                ShowingDialogs.Remove(this);
            if (!IsShowing)
                return;
            IsShowing = false;
            Dismissed?.Invoke();
        }
    }

    public class AlertDialog : Dialog
    {
        private readonly Dictionary<DialogButtonType, Button> _buttons = new Dictionary<DialogButtonType, Button>();

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Title { get; set; }
        public string Message { get; set; }

        internal void SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs((int)which));
                Dismiss();
            };
            _buttons[which] = button;
        }

        private string[] _items;
        private EventHandler<DialogClickEventArgs> _itemHandler;

        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            _items = items;
            _itemHandler = handler;
        }

        /// <summary>The list items, if the dialog is a list.</summary>
        public IReadOnlyList<string> Items => _items ?? new string[0];

        /// <summary>The user picks the list item at that position.</summary>
        public void PickItem(int position)
        {
            _itemHandler?.Invoke(this, new DialogClickEventArgs(position));
            Dismiss();
        }

        /// <summary>The button of that kind (DialogButtonType); PerformClick presses it.</summary>
        public Button GetButton(int whichButton) => _buttons.TryGetValue((DialogButtonType)whichButton, out var button) ? button : null;

        protected override string Describe()
            => $"{Title} | {Message} " + string.Join(" ", Items.Select((item, i) => $"({i}: {item})").Concat(_buttons.OrderByDescending(b => b.Key).Select(b => $"[{b.Key}: {b.Value.Text}]")));
    }

    /// <summary>The app posts no notifications here; clearing them is written to the output.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        public void CancelAll() => AndroidDevice.Write("notifications", "all cancelled");
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context)
            : base(context)
        {
        }

        /// <summary>Shows a progress dialog that Back does not cancel.</summary>
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context) { Title = title, Message = message };
            dialog.SetCancelable(false);
            dialog.Show();
            return dialog;
        }
    }
}

// Namespaces that the app only imports: a namespace exists in an assembly through its types.
namespace Android.App.Assist
{
    internal static class Imported
    {
    }
}

namespace Android.Services.Dreams
{
    internal static class Imported
    {
    }
}

namespace Android.Content
{
    using Android.App;

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
        ClearTask = 0x8000
    }

    public enum FileCreationMode
    {
        Private = 0,
        Append = 0x8000
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message)
            : base(message)
        {
        }
    }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string VibratorService = "vibrator";
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";
        public const string NotificationService = "notification";

        internal static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>();

        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => AndroidDevice.PackageName;
        public virtual Resources Resources => Resources.System;
        public virtual Resources.Theme Theme => new Resources.Theme();
        public virtual PackageManager PackageManager => new PackageManager();

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void SetTheme(int resid)
        {
        }

        /// <summary>Device-wide managers, one of each kind; null for a kind the device lacks.</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (SystemServices)
            {
                if (!SystemServices.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                        LocationService => new Android.Locations.LocationManager(),
                        VibratorService => new Vibrator(),
                        ConnectivityService => new Android.Net.ConnectivityManager(),
                        TelephonyService => new Android.Telephony.TelephonyManager(),
                        NotificationService => new NotificationManager(),
                        _ => null
                    };
                    SystemServices[name] = service;
                }
                return service;
            }
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        public virtual void StartActivity(Intent intent)
        {
            // An intent with no class found is only written to the output, where Android would
            // look for a matching activity and throw ActivityNotFoundException if there is none.
            if (intent.ComponentType == null)
                AndroidDevice.Write("intent", $"{intent.Action} {intent.Data}");
            else
                AndroidDevice.StartActivity(intent, -1, null);
        }

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual ComponentName StartService(Intent service)
        {
            // ComponentType also finds a service by action alone, which starts it here; Android
            // 5.0 and later throw IllegalArgumentException for a service intent that names no
            // component or package.
            if (service.ComponentType == null)
                return null;
            AndroidDevice.StartService(this, service);
            return new ComponentName(service.ComponentType);
        }

        public virtual bool StopService(Intent service) => service.ComponentType != null && AndroidDevice.StopService(service.ComponentType);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            AndroidDevice.RegisterReceiver(this, receiver, filter);
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => AndroidDevice.UnregisterReceiver(receiver);

        public virtual void SendBroadcast(Intent intent) => AndroidDevice.SendBroadcast(intent);
    }

    public class ContextWrapper : Context
    {
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ComponentName : Java.Lang.Object
    {
        internal ComponentName(Type type)
        {
            ClassName = type.Namespace?.ToLowerInvariant() + "." + type.Name;
        }

        public virtual string ClassName { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        private readonly Bundle _extras = new Bundle();
        private Type _component;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            _component = type;
        }

        public virtual string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }
        public string Package { get; private set; }
        internal bool IsImplicit => _component == null && Package == null;
        public virtual Bundle Extras => _extras;

        /// <summary>The class that the intent names, or for an action the service that declares it.</summary>
        internal Type ComponentType => _component ?? (Action == null ? null : AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
            .FirstOrDefault(t => typeof(Service).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(Action))));

        public virtual Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public virtual Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public virtual Intent PutExtra(string name, string value) => Put(name, value);
        public virtual Intent PutExtra(string name, bool value) => Put(name, value);
        public virtual Intent PutExtra(string name, int value) => Put(name, value);
        public virtual Intent PutExtra(string name, long value) => Put(name, value);
        public virtual Intent PutExtra(string name, double value) => Put(name, value);

        private Intent Put(string name, object value)
        {
            _extras.Put(name, value);
            return this;
        }

        public virtual bool HasExtra(string name) => _extras.ContainsKey(name);
        /// <summary>
        /// Any stored value is turned into text here, whereas Android returns null when the extra
        /// is not a string.
        /// </summary>
        public virtual string GetStringExtra(string name) => _extras.Get(name)?.ToString();
        public virtual bool GetBooleanExtra(string name, bool defaultValue) => _extras.Get(name) is bool b ? b : defaultValue;
        public virtual int GetIntExtra(string name, int defaultValue) => _extras.Get(name) is int i ? i : defaultValue;
        /// <summary>
        /// An int extra is widened to long here; Android returns the default when the stored value
        /// is not a long.
        /// </summary>
        public virtual long GetLongExtra(string name, long defaultValue) => _extras.Get(name) is long l ? l : _extras.Get(name) is int i ? i : defaultValue;
        public virtual double GetDoubleExtra(string name, double defaultValue) => _extras.Get(name) is double d ? d : defaultValue;

        public virtual ComponentName ResolveActivity(PackageManager pm) => ComponentType == null ? null : new ComponentName(ComponentType);
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            AddAction(action);
        }

        public void AddAction(string action) => _actions.Add(action);

        internal bool Matches(Intent intent) => _actions.Contains(intent.Action);
    }

    public interface ISharedPreferences : IJavaObject
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    /// <summary>Preferences kept in shared_prefs/NAME.json in the app's data folder.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Open_ = new Dictionary<string, SharedPreferences>();
        private readonly string _file;
        private readonly Dictionary<string, string> _values;

        private SharedPreferences(string file)
        {
            _file = file;
            _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        internal static void CloseAll()
        {
            lock (Open_)
                Open_.Clear();
        }

        public static SharedPreferences Open(string name)
        {
            var file = Path.Combine(AndroidDevice.DataFolder, "shared_prefs", name + ".json");
            lock (Open_)
                return Open_.TryGetValue(file, out var open) ? open : Open_[file] = new SharedPreferences(file);
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        /// <summary>
        /// A value stored with PutString "true" or "false" is read as a boolean here, and other
        /// text makes bool.Parse throw FormatException; Android throws ClassCastException for any
        /// value not stored as a boolean.
        /// </summary>
        public bool GetBoolean(string key, bool defValue) => Get(key) is string v ? bool.Parse(v) : defValue;

        public string GetString(string key, string defValue) => Get(key) ?? defValue;

        private string Get(string key)
        {
            lock (_values)
                return _values.TryGetValue(key, out var value) ? value : null;
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, string> _changes = new Dictionary<string, string>();

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value ? "true" : "false");

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            private ISharedPreferencesEditor Put(string key, string value)
            {
                _changes[key] = value;
                return this;
            }

            /// <summary>
            /// Writes the file before returning, while Android updates memory at once and writes to
            /// disk in the background.
            /// </summary>
            public void Apply()
            {
                lock (_owner._values)
                {
                    foreach (var change in _changes)
                        _owner._values[change.Key] = change.Value;
                    Directory.CreateDirectory(Path.GetDirectoryName(_owner._file));
                    File.WriteAllText(_owner._file, JsonSerializer.Serialize(_owner._values));
                }
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 0x10000
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>One entry when an activity of this app handles the intent, none otherwise.</summary>
        public virtual IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
            => intent.ComponentType != null ? new List<ResolveInfo> { new ResolveInfo() } : new List<ResolveInfo>();
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();

        /// <summary>
        /// A fixed 1080 by 1920 screen at density 3, whatever the machine's display.
        /// </summary>
        public virtual DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3f };

        public virtual string GetString(int id) => ResourceTable.Value("string", id);

        public virtual bool GetBoolean(int id) => bool.Parse(ResourceTable.Value("bool", id));

        /// <summary>The file of that name in Resources/raw, whatever its extension.</summary>
        public virtual global::System.IO.Stream OpenRawResource(int id)
            => global::System.IO.File.OpenRead(global::System.IO.Directory.GetFiles(global::System.IO.Path.Combine(AndroidDevice.ResourcesFolder ?? "Resources", "raw"), ResourceTable.Name("raw", id) + ".*")[0]);

        /// <summary>
        /// Android throws this for a raw resource that does not exist; OpenRawResource here does
        /// not, and indexing the empty file list throws IndexOutOfRangeException instead.
        /// </summary>
        public class NotFoundException : Exception
        {
            public NotFoundException(string message)
                : base(message)
            {
            }
        }

        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);
        }
    }

    /// <summary>The values that a view's layout attributes give for a styleable's attributes.</summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly IAttributeSet _set;
        private readonly int[] _attrs;

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            _set = set;
            _attrs = attrs;
        }

        private string Raw(int index)
        {
            if (_set == null || index < 0 || index >= _attrs.Length)
                return null;
            return ResourceTable.Resolve(_set.GetAttributeValue(null, ResourceTable.Name("attr", _attrs[index])));
        }

        public string GetString(int index) => Raw(index);

        /// <summary>"12dp", "12sp" or "12px", in pixels.</summary>
        public float GetDimension(int index, float defValue)
        {
            var raw = Raw(index);
            if (raw == null || raw.Length < 3 || !float.TryParse(raw.Substring(0, raw.Length - 2), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var value))
                return defValue;
            // Both dp and sp are scaled by density, so with density 3 "12sp" gives 36; Android
            // scales sp by the font scale as well, and it also accepts units such as dip, pt, in
            // and mm, which fall back to defValue here.
            return raw.EndsWith("px") ? value : value * Resources.System.DisplayMetrics.Density;
        }

    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at M (23); Android reports the device's own API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
        }
    }

    public interface IBinder : IJavaObject
    {
    }

    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        internal void Put(string key, object value) => _values[key] = value;
        internal object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;

        public bool ContainsKey(string key) => _values.ContainsKey(key);
        /// <summary>
        /// As with Intent.GetStringExtra, a non-string value comes back as its text instead of
        /// null.
        /// </summary>
        public string GetString(string key) => Get(key)?.ToString();
        public void PutString(string key, string value) => Put(key, value);
        public bool GetBoolean(string key) => Get(key) is bool b && b;
        public int GetInt(string key) => Get(key) is int i ? i : 0;
        public void PutInt(string key, int value) => Put(key, value);
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Runs posted actions on the device's main-thread queue.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        /// <summary>
        /// The looper is ignored; every Handler posts to the device's main-thread queue.
        /// </summary>
        public Handler(Looper looper)
        {
        }

        protected Handler(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public bool Post(Action action)
        {
            AndroidDevice.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            AndroidDevice.Post(action, delayMillis);
            return true;
        }
    }

    /// <summary>OnPreExecute on the caller, DoInBackground on the thread pool, OnPostExecute on the main thread.</summary>
    public abstract class AsyncTask : Java.Lang.Object
    {
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);

        protected virtual void OnPreExecute()
        {
        }

        protected virtual void OnPostExecute(Java.Lang.Object result)
        {
        }

        public AsyncTask Execute(params Java.Lang.Object[] @params)
        {
            OnPreExecute();
            // Each Execute gets its own thread-pool task, so several tasks can run at once, while
            // Android by default runs AsyncTasks one after another on a single background thread;
            // Android also throws when a task is executed a second time, and this stub does not.
            Task.Run(() => DoInBackground(@params)).ContinueWith(t => AndroidDevice.Post(() => OnPostExecute(t.Result)));
            return this;
        }
    }

    /// <summary>The stand-in device has no vibrator.</summary>
    public class Vibrator : Java.Lang.Object
    {
        public virtual bool HasVibrator => false;

        public virtual void Vibrate(long milliseconds)
        {
        }
    }
}

namespace Android.Preferences
{
    public class PreferenceFragment : Android.App.Fragment
    {
        public int PreferencesResource { get; private set; }

        /// <summary>
        /// Only records the id; Android inflates the preference screen from that resource and shows
        /// it.
        /// </summary>
        public virtual void AddPreferencesFromResource(int preferencesResId) => PreferencesResource = preferencesResId;
    }

    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
            => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}
