// Stand-in for the Android device and OS around the app (the part of Mono.Android that is the
// phone itself): the main-thread queue, the activity stack, running services, registered
// broadcast receivers, the app's resources read from its Resources/ folder through its generated
// Resource class, and the output where toasts and dialogs appear. A host program sets it up with
// Configure, starts the launcher activity and drains the main-thread queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AndroidHost")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MvvmCross.Droid")]


namespace Android.Runtime
{
    public static partial class AndroidDevice
    {
        private static readonly object Lock = new object();
        private static readonly List<(DateTime Due, long Order, Action Action)> Queue = new List<(DateTime, long, Action)>();
        private static long _order;
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly Dictionary<Type, Service> Running = new Dictionary<Type, Service>();
        private static readonly List<(Context Owner, BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();

        /// <summary>Where toasts, dialogs and notifications are written.</summary>
        public static TextWriter Output { get; set; } = Console.Out;

        /// <summary>The thread that runs the main-thread queue; null until a host drains it.</summary>
        public static Thread MainThread { get; private set; }

        public static bool IsMainThread => MainThread == null || Thread.CurrentThread == MainThread;

        public static string DataFolder
        {
            get
            {
                var folder = AppContext.GetData("MelreNex.DataFolder") as string ?? Path.Combine(Environment.CurrentDirectory, "appdata");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>The app's generated Resource class (nested Id, Layout, String...).</summary>
        public static Type ResourceClass { get; private set; }

        /// <summary>The app's Resources folder (layout/, values/, menu/...).</summary>
        public static string ResourcesFolder { get; private set; }

        public static string PackageName { get; set; } = "app";

        /// <summary>Whether the device has a network connection (ConnectivityManager).</summary>
        public static bool NetworkConnected
        {
            get => _networkConnected;
            set
            {
                if (_networkConnected == value)
                    return;
                _networkConnected = value;
                SendBroadcast(new Intent("android.net.conn.CONNECTIVITY_CHANGE"));
            }
        }

        private static bool _networkConnected = true;

        public static void Configure(Type resourceClass, string resourcesFolder)
        {
            ResourceClass = resourceClass;
            ResourcesFolder = resourcesFolder;
            if (resourceClass?.Namespace != null)
                PackageName = resourceClass.Namespace.ToLowerInvariant();
            ResourceTable.Reset();
        }

        /// <summary>
        /// Makes the calling thread the main thread, with a synchronization context that runs
        /// continuations on the main-thread queue.
        /// </summary>
        public static void AttachMainThread()
        {
            MainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
        }

        private sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => AndroidDevice.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => RunOnMainThread(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>
        /// A restart of the device: no activity, service, receiver, dialog or queued work is left,
        /// and the app's process starts anew (its data folder stays).
        /// </summary>
        public static void Reset()
        {
            lock (Lock)
                Queue.Clear();
            _networkConnected = true;
            lock (Stack)
                Stack.Clear();
            lock (Running)
                Running.Clear();
            lock (Receivers)
                Receivers.Clear();
            Application.ResetProcess();
            Dialog.DismissAll();
            Android.Locations.LocationManager.Reset();
            Android.Support.V4.Content.LocalBroadcastManager.Reset();
            ResourceTable.Reset();
        }

        public static void Post(Action action, long delayMillis = 0)
        {
            lock (Lock)
            {
                Queue.Add((DateTime.UtcNow.AddMilliseconds(delayMillis), _order++, action));
                Monitor.PulseAll(Lock);
            }
        }

        /// <summary>Runs the action now when on the main thread, else queues it.</summary>
        public static void RunOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                Post(action);
        }

        /// <summary>Runs every queued action that is due, including those queued meanwhile.</summary>
        public static int RunPending()
        {
            MainThread = MainThread ?? Thread.CurrentThread;
            var count = 0;
            while (true)
            {
                Action next;
                lock (Lock)
                {
                    var now = DateTime.UtcNow;
                    var due = Queue.Where(q => q.Due <= now).OrderBy(q => q.Order).Take(1).ToList();
                    if (due.Count == 0)
                        return count;
                    Queue.Remove(due[0]);
                    next = due[0].Action;
                }
                next();
                count++;
            }
        }

        /// <summary>Runs the main-thread queue for the given time, as actions fall due.</summary>
        public static void RunFor(TimeSpan time)
        {
            var end = DateTime.UtcNow + time;
            while (true)
            {
                RunPending();
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return;
                lock (Lock)
                {
                    var nextDue = Queue.Count == 0 ? end : Queue.Min(q => q.Due);
                    var wait = nextDue < end ? nextDue - DateTime.UtcNow : left;
                    if (wait > TimeSpan.Zero)
                        Monitor.Wait(Lock, wait);
                }
            }
        }

        public static IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (Stack)
                    return Stack.ToList();
            }
        }

        /// <summary>The activity on top of the stack, or null when none is open.</summary>
        public static Activity CurrentActivity
        {
            get
            {
                lock (Stack)
                    return Stack.LastOrDefault(a => !a.IsFinishing);
            }
        }

        /// <summary>Starts the app's launcher activity in a new task.</summary>
        public static void Launch(Type activityType)
        {
            var intent = new Intent(Application.Context, activityType);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent, -1, null);
            Android.Gms.Gcm.Iid.InstanceIDListenerService.RefreshIfNoInstanceId(Application.Context);
        }

        /// <summary>The Back key: the top activity handles it.</summary>
        /// <summary>The Back key: it cancels the dialog on top when there is one (unless it can't be cancelled), else goes to the activity.</summary>
        public static void Back() => Post(() =>
        {
            var dialog = Dialog.Showing.LastOrDefault();
            if (dialog == null)
                CurrentActivity?.OnBackPressed();
            else if (dialog.IsCancelable)
                dialog.Cancel();
        });

        internal static void StartActivity(Intent intent, int requestCode, object resultTarget)
        {
            var type = intent.ComponentType ?? throw new ActivityNotFoundException("No activity for intent " + intent.Action);
            Post(() =>
            {
                var previous = CurrentActivity;
                if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                    Activities.ToList().ForEach(a => a.Finish());
                else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
                    Activities.SkipWhile(a => a.GetType() != type).ToList().ForEach(a => a.Finish());
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Launch(intent, requestCode, resultTarget);
                lock (Stack)
                    Stack.Add(activity);
                previous?.PerformPause();
                activity.PerformCreate();
                if (previous != null && previous.NoHistory)
                    previous.Finish();
                else
                    previous?.PerformStop();
            });
        }

        /// <summary>Removes a finished activity; the one below comes back and gets the result.</summary>
        internal static void Finished(Activity activity)
        {
            Post(() =>
            {
                bool wasTop;
                lock (Stack)
                {
                    if (!Stack.Contains(activity))
                        return;
                    wasTop = Stack.IndexOf(activity) == Stack.Count - 1;
                    Stack.Remove(activity);
                }
                activity.PerformPause();
                activity.DeliverResult();
                if (wasTop)
                    CurrentActivity?.PerformResume();
                activity.PerformStop();
                activity.PerformDestroy();
            });
        }

        /// <summary>As from Android 5.0, a service intent must name its class or its package.</summary>
        internal static void StartService(Context context, Intent intent)
        {
            if (intent.IsImplicit)
                throw new ArgumentException("Service Intent must be explicit: " + intent.Action);
            var type = intent.ComponentType ?? throw new InvalidOperationException("No service for intent " + intent.Action);
            Post(() =>
            {
                Service service;
                lock (Running)
                {
                    if (!Running.TryGetValue(type, out service))
                        Running[type] = service = (Service)Activator.CreateInstance(type);
                    else
                        service = null;
                }
                if (service != null)
                    service.OnCreate();
                Running[type].Start(intent);
            });
        }

        /// <summary>The running instance of a service, or null.</summary>
        public static Service GetService(Type serviceType)
        {
            lock (Running)
                return Running.TryGetValue(serviceType, out var service) ? service : null;
        }

        internal static bool StopService(Type serviceType)
        {
            Service service;
            lock (Running)
            {
                if (!Running.TryGetValue(serviceType, out service))
                    return false;
                Running.Remove(serviceType);
            }
            Post(service.OnDestroy);
            return true;
        }

        internal static void RegisterReceiver(Context owner, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers)
                Receivers.Add((owner, receiver, filter));
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
                Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        /// <summary>Delivers the intent on the main thread to each receiver whose filter has its action.</summary>
        public static void SendBroadcast(Intent intent)
        {
            List<(Context Owner, BroadcastReceiver Receiver, IntentFilter Filter)> matching;
            lock (Receivers)
                matching = Receivers.Where(r => r.Filter.Matches(intent)).ToList();
            foreach (var r in matching)
                Post(() => r.Receiver.OnReceive(r.Owner, intent));
            // The receivers that the app's manifest declares for the action: a new one each time.
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                    && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))))
                Post(() => ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application.Context, intent));
        }

        public static void Write(string kind, string text)
        {
            lock (Output)
                Output.WriteLine($"[{kind}] {text}");
        }
    }

    /// <summary>
    /// The app's resources: ids and their names from its Resource class, values from
    /// Resources/values/*.xml, layouts and menus from Resources/layout and Resources/menu.
    /// </summary>
    internal static class ResourceTable
    {
        private static readonly Dictionary<string, string> Folders = new Dictionary<string, string>
        {
            ["id"] = "Id", ["layout"] = "Layout", ["string"] = "String", ["bool"] = "Boolean", ["menu"] = "Menu",
            ["color"] = "Color", ["integer"] = "Integer", ["dimen"] = "Dimension", ["drawable"] = "Drawable",
            ["anim"] = "Animation", ["raw"] = "Raw", ["xml"] = "Xml", ["style"] = "Style", ["attr"] = "Attribute"
        };

        private static Dictionary<string, string> _values;

        public static void Reset() => _values = null;

        private static IEnumerable<FieldInfo> Fields(string kind)
        {
            var nested = AndroidDevice.ResourceClass?.GetNestedType(Folders[kind]);
            return nested?.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)) ?? Enumerable.Empty<FieldInfo>();
        }

        public static string NameOrNull(string kind, int id) => Fields(kind).FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;

        public static string Name(string kind, int id)
            => Fields(kind).FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name
               ?? throw new Android.Content.Res.Resources.NotFoundException($"No {kind} resource 0x{id:x8}");

        public static int Id(string kind, string name)
        {
            var field = Fields(kind).FirstOrDefault(f => f.Name == name);
            if (field == null && kind == "id" && typeof(Android.Resource.Id).GetField(Capitalise(name)) is FieldInfo own)
                return (int)own.GetValue(null);
            return field != null ? (int)field.GetValue(null) : -1;
        }

        private static string Capitalise(string name) => name.Length == 0 ? name : char.ToUpperInvariant(name[0]) + name.Substring(1);

        /// <summary>A value from values/*.xml: kind "string", "bool", "color", "integer", "dimen".</summary>
        public static string Value(string kind, string name)
        {
            if (_values == null)
            {
                var values = new Dictionary<string, string>();
                var folder = Path.Combine(AndroidDevice.ResourcesFolder ?? "Resources", "values");
                if (Directory.Exists(folder))
                    foreach (var file in Directory.GetFiles(folder, "*.xml"))
                        foreach (var element in XDocument.Load(file).Root.Elements())
                            values[element.Name.LocalName + "/" + (string)element.Attribute("name")] = UnEscape(element.Value);
                _values = values;
            }
            return _values.TryGetValue(kind + "/" + name, out var value) ? value : throw new Android.Content.Res.Resources.NotFoundException($"No {kind} resource {name}");
        }

        public static string Value(string kind, int id) => Value(kind, Name(kind, id));

        private static string UnEscape(string text) => text.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        /// <summary>Resolves "@string/x" and the like to the value; other text stays.</summary>
        public static string Resolve(string raw)
        {
            if (raw == null || !raw.StartsWith("@") || !raw.Contains('/'))
                return raw;
            var parts = raw.Substring(1).Split('/');
            return Value(parts[0], parts[1]);
        }

        /// <summary>The id of "@+id/x", "@id/x" or "@android:id/x", or -1.</summary>
        public static int ResolveId(string raw)
        {
            if (string.IsNullOrEmpty(raw))
                return -1;
            return Id("id", raw.Substring(raw.IndexOf('/') + 1));
        }

        public static bool Exists(string kind, int id)
        {
            var name = NameOrNull(kind, id);
            var folder = Path.Combine(AndroidDevice.ResourcesFolder ?? "Resources", kind);
            return name != null && new[] { ".axml", ".xml" }.Any(e => File.Exists(Path.Combine(folder, name + e)));
        }

        public static XDocument Load(string kind, int id)
        {
            var name = Name(kind, id);
            var folder = Path.Combine(AndroidDevice.ResourcesFolder ?? "Resources", kind);
            var file = new[] { ".axml", ".xml" }.Select(e => Path.Combine(folder, name + e)).FirstOrDefault(File.Exists)
                ?? throw new Android.Content.Res.Resources.NotFoundException($"No file for {kind} {name} in {folder}");
            return XDocument.Load(file);
        }
    }
}
