/*
 * Runs a repeating timer that publishes a TimerUpdatedMessage with the current UTC time through
 * the messenger every TimerDuration milliseconds. At most one timer id is held, in _executorTimer;
 * both start methods keep a running timer and replace a disabled one.
 */
using System;
using MelreNex.US.Time;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers
{
	class LogbookExecutorTimer : ILogbookExecutorTimer
	{
		private readonly IMvxMessenger _mvxMessenger;
		private readonly ITimeManager _timeManager;

		private const int TimerDuration = 10000; //10 second layOff collector
		/// <summary>
		/// Null until the first start; afterwards the id returned by the time manager.
		/// </summary>
		private Guid? _executorTimer;

        public LogbookExecutorTimer(IMvxMessenger mvxMessenger, ITimeManager timeManager)
		{
            _mvxMessenger = mvxMessenger;
			_timeManager = timeManager;
		}

		void RunExecutor(DateTime currentDateTime)
		{
			_mvxMessenger.Publish(new TimerUpdatedMessage(this, currentDateTime));
		}

		public void StartExecutorTimer()
		{
			// Returning here stops a second timer being added while one runs; a disabled timer is
			// removed before its id is overwritten.
			if (_executorTimer != null && _timeManager.IsTimerEnabled(_executorTimer.Value)) return;
			if (_executorTimer != null && !_timeManager.IsTimerEnabled(_executorTimer.Value)) _timeManager.RemoveTimer(_executorTimer.Value);

			_executorTimer = _timeManager.AddTimer(TimerDuration, () => RunExecutor(_timeManager.CurrentDateTimeUtc));
		}

        public void StartExecutorTimerAndTickImmediately()
        {
            if (_executorTimer != null && _timeManager.IsTimerEnabled(_executorTimer.Value)) return;
            if (_executorTimer != null && !_timeManager.IsTimerEnabled(_executorTimer.Value)) _timeManager.RemoveTimer(_executorTimer.Value);

			// Same checks as StartExecutorTimer, but the timer is created through
			// AddTimerAndTickImmediately.
			_executorTimer = _timeManager.AddTimerAndTickImmediately(TimerDuration, () => RunExecutor(_timeManager.CurrentDateTimeUtc));
        }
	}
}
