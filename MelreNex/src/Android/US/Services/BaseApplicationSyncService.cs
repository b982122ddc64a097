using System;
using System.Threading;
using Android.App;
using Android.Content;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Base for the services that sync with the fleet's server: counts the ones running, so
	/// screens can show that a sync is under way.
	/// </summary>
	public abstract class BaseApplicationSyncService : IntentService
	{
		private static int _runningServicesCount;

		public static event EventHandler OnRunningServiceCountChanged;

		public static int RunningServicesCount { get { return _runningServicesCount; } }

		protected BaseApplicationSyncService(string name)
			: base(name)
		{
		}

		protected override void OnHandleIntent(Intent intent)
		{
			Interlocked.Increment(ref _runningServicesCount);
			OnRunningServiceCountChanged?.Invoke(this, EventArgs.Empty);
			try
			{
				HandleSync(intent);
			}
			finally
			{
				Interlocked.Decrement(ref _runningServicesCount);
				OnRunningServiceCountChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected abstract void HandleSync(Intent intent);
	}
}
