using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MelreNex.Core.US;
using MelreNex.US.Configuration;
using MelreNex.US.Insights;
using MelreNex.US.Logging;
using MelreNex.US.MVVM;
using MelreNex.US.Settings;
using MelreNex.US.Time;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelreNex.Tests
{
    /// <summary>
    /// A fresh container and data folder for each test, with the messenger, the settings plug-in
    /// and a presenter that records where the view models navigate.
    /// </summary>
    public static class TestApp
    {
        public static RecordingPresenter Presenter { get; private set; }

        public static string DataFolder { get; private set; }

        /// <summary>
        /// One for the whole run: TrackedCommand resolves IInsightsUtils once per process.
        /// </summary>
        public static Fake<IInsightsUtils> Insights { get; }

        private static readonly IInsightsUtils _insights;

        static TestApp()
        {
            _insights = Fake<IInsightsUtils>.Create(out var fake);
            Insights = fake;
            // Bound here, before an app started through the host registers its own.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton(_insights);
            new TrackedCommand(null, "Start").Execute(null);
            fake.Calls.Clear();
        }

        public static void Reset()
        {
            MvxSimpleIoCContainer.Initialize();
            DataFolder = Path.Combine(Path.GetTempPath(), "melrenex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            AppContext.SetData("MelreNex.DataFolder", DataFolder);
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            Mvx.RegisterSingleton(Plugin.Settings.CrossSettings.Current);
            Mvx.RegisterSingleton(_insights);
            Presenter = new RecordingPresenter();
            Mvx.RegisterSingleton<IMvxViewPresenter>(Presenter);
        }

        /// <summary>
        /// Registers the real time manager on US Central time. DateUtil keeps the first one that it
        /// resolves for the whole run, so every test uses this zone.
        /// </summary>
        public static TimeManager UseTimeManager()
        {
            var timeManager = new TimeManager(Fake<ISettings>.Create(out _))
            {
                CurrentTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago")
            };
            Mvx.RegisterSingleton<ITimeManager>(timeManager);
            return timeManager;
        }
    }

    /// <summary>
    /// The app as Setup starts it: a fresh container, the platform's services (fakes for the
    /// Android-only settings), then App.Initialize, with the clock on US Central time.
    /// </summary>
    public static class InitializedApp
    {
        public static Fake<ISettings> Start()
        {
            TestApp.Reset();
            Mvx.RegisterSingleton<ILogger>(new Logger());
            Mvx.RegisterSingleton<IAppConfigurationManager>(new AppConfigurationManager());
            Mvx.RegisterSingleton(Fake<ISettings>.Create(out var settings));
            settings.Returns["get_CountryCode"] = "US";
            new App().Initialize();
            Mvx.Resolve<ITimeManager>().CurrentTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago");
            return settings;
        }
    }

    /// <summary>
    /// A server on this machine, on a free port, that records each request and answers it by
    /// Answer (status and JSON, from the path). Until Start it refuses connections.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LocalServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
        }

        public string Url { get; }

        public List<(string Method, string Path, string Body, string Authorization)> Requests { get; } = new List<(string, string, string, string)>();

        public Func<string, (int Status, string Json)> Answer { get; set; } = path => (200, "{}");

        public LocalServer Start()
        {
            _listener.Prefixes.Add(Url);
            _listener.Start();
            System.Threading.Tasks.Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    var path = context.Request.Url.PathAndQuery.TrimStart('/');
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        lock (Requests)
                            Requests.Add((context.Request.HttpMethod, path, reader.ReadToEnd(), context.Request.Headers["Authorization"]));
                    }
                    var (status, json) = Answer(path);
                    context.Response.StatusCode = status;
                    var bytes = System.Text.Encoding.UTF8.GetBytes(json);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            return this;
        }

        public void Dispose() => _listener.Close();
    }

    public class RecordingPresenter : IMvxViewPresenter
    {
        public List<MvxViewModelRequest> Requests { get; } = new List<MvxViewModelRequest>();

        public List<MvxPresentationHint> Hints { get; } = new List<MvxPresentationHint>();

        public void Show(MvxViewModelRequest request) => Requests.Add(request);

        public void ChangePresentation(MvxPresentationHint hint) => Hints.Add(hint);
    }

    /// <summary>
    /// An implementation of interface T: a member answers its value in Returns (by member name,
    /// "get_X" for a property; a Func&lt;object[], object&gt; there is called with the arguments), else a string getter its own name, else the default value. Each
    /// call is recorded with its arguments.
    /// </summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        public List<(string Name, object[] Args)> Calls { get; } = new List<(string, object[])>();

        public Dictionary<string, object> Returns { get; } = new Dictionary<string, object>();

        public static T Create(out Fake<T> fake)
        {
            var proxy = DispatchProxy.Create<T, Fake<T>>();
            fake = (Fake<T>)(object)proxy;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // Work that an app started in an earlier test still runs may call in from other threads.
            lock (Calls)
                Calls.Add((targetMethod.Name, args));
            var type = targetMethod.ReturnType;
            if (Returns.TryGetValue(targetMethod.Name, out var value))
                return value is Func<object[], object> answer ? answer(args) : value;
            if (type == typeof(string) && targetMethod.Name.StartsWith("get_"))
                return targetMethod.Name.Substring(4);
            if (type == typeof(System.Threading.Tasks.Task))
                return System.Threading.Tasks.Task.CompletedTask;
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
