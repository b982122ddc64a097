using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using MelreNex.Android.US.Services;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Base;
using MelreNex.US.Driver;
using MelreNex.US.Logging;
using MvvmCross.Platform;
using Plugin.CurrentActivity;

namespace MelreNex.Android.US
{
	/// <summary>
	/// The app's process: created before any screen or service. It keeps the current activity for
	/// Plugin.CurrentActivity and holds the app-wide helpers that screens and services use.
	/// </summary>
	[Application(Label = "MelreNex")]
	public class Main : Application, Application.IActivityLifecycleCallbacks
	{
		/// <summary>
		/// Clock times as the driver sees them, e.g. 14:05.
		/// </summary>
		public const string TimeFormat = "HH:mm";

		public static Main Current { get; private set; }

		/// <summary>
		/// Set while the new message screen is in front.
		/// </summary>
		public static bool CurrentActivityIsNewMessage { get; set; }

		/// <summary>
		/// The distance past the vehicle's last odometer reading, in km, above which the driver is
		/// asked to check the reading.
		/// </summary>
		public double DistanceCheckThreshold { get { return 1500; } }

		public Main(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public override void OnCreate()
		{
			base.OnCreate();
			Current = this;
			RegisterActivityLifecycleCallbacks(this);
			Mvx.RegisterSingleton<IFileSystem>(new AndroidFileSystem());
		}

		public static void CancelAllNotifications(Context context)
		{
			var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
			notificationManager.CancelAll();
		}

		/// <summary>
		/// The sync services running now.
		/// </summary>
		public static int GetRunningServicesCount(Context context)
		{
			return BaseApplicationSyncService.RunningServicesCount;
		}

		/// <summary>
		/// Starts the managers that run in the background once the main screen shows: the rules
		/// heartbeat.
		/// </summary>
		public void LoadManagers()
		{
			Mvx.Resolve<ILogbookExecutorTimer>().StartExecutorTimer();
		}

		/// <summary>
		/// After the app's data is cleared: no driver is logged in, and the app starts again from
		/// its first screen.
		/// </summary>
		public void ResetState()
		{
			Mvx.Resolve<IDriverManager>().CurrentDriver = null;
			Mvx.Resolve<MvvmCross.Core.ViewModels.IMvxAppStart>().Start();
		}

		public void LogMessage(string message, LogLevel level, string tag)
		{
			Mvx.Resolve<ILogger>().LogMessage(message, level, tag);
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityStarted(Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityResumed(Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivityStopped(Activity activity)
		{
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}
	}
}
