/*
 * Shows the message thread list and keeps it current. It reacts to list-change events from the
 * sync service, pull-to-refresh, and connectivity changes. Local broadcasts from the sync service
 * start and stop a progress animation. While any message is pending, a timer checks once a minute
 * for messages pending at least 900 seconds. It hands them to UpdateUndeliveredMessageRetries,
 * which updates them in the background, refreshes the list, may stop the timer, and speaks a
 * not-sent notice. OnCreateView must run before the timer or event handlers touch the adapter or
 * rootView. The speech helper lives only between OnResume and OnPause.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Speech.Tts;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.Activities;
using MelreNex.Android.US.Adapters;
using MelreNex.Android.US.BroadcastReceivers;
using MelreNex.Android.US.Controls;
using MelreNex.Android.US.Fragments.Dialogs;
using MelreNex.Android.US.Services;
using MelreNex.Android.US.ViewControllers;
using MelreNex.Android.Utils.Binders;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Models.Constants;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.US.Logging;
using MelreNex.US.Plugins.Messenger.Messages;
using MelreNex.US.Time;
using MvvmCross.Platform;

// ReSharper disable once CheckNamespace

namespace MelreNex.Android.US.Fragments
{
    public class MessagingMainScreenFragment : MainActivityFragment,TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// 900 seconds is 15 minutes. A pending message whose age reaches this value is handed to
        /// the retry update.
        /// </summary>
        public const double MAX_PENDING_DURATION_SECONDS = 900;
        public const int CHECK_PENDING_INTERVAL_MILLIS = 60000; // 1 minute

        private ListView _messagesList = null;
        private SwipeRefreshLayout _refresher;
        private MessageThreadListAdapter messagesListAdapter;
        private MessagingSyncProgressReceiver progressBarAnimator;
        private TextView noMessagesText = null;
        /// <summary>
        /// Set when a pull-to-refresh schedules a fetch, so repeated pulls do not queue more
        /// fetches. Cleared by PullRefreshFinished and OnResume.
        /// </summary>
        private bool refreshInProgress;
        private View rootView;
        /// <summary>
        /// Null means no timer is running. The code tests for null both to avoid starting a second
        /// timer and to drop callbacks that arrive after cancellation.
        /// </summary>
        private Timer checkPendingTimer;
        /// <summary>
        /// Set only by OnInit, so speech stays off until the engine reports success.
        /// </summary>
        private bool speechEngineReady = false;
        private TextToVoice ttv;
        private ICommonFunctions _commonFunctions = null;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.MessagingMainMenu, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the new-message item is handled here, by opening NewMessageScreenActivity.
            // Every other item is passed to the base class.
            if (item.ItemId == Resource.Id.btnNewMessage)
            {
                Activity.StartActivity(typeof(NewMessageScreenActivity));
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Without this flag, Android does not call OnCreateOptionsMenu for this fragment.
            HasOptionsMenu = true;

            Main.Current.LogMessage("Starting GARROTO Message Thread Screen - OnCreate.", LogLevel.INFO,
                "GARROTODriver.MessageThreadScreen");

            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            
            rootView = inflater.Inflate(Resource.Layout.MessagingMainView, container, false);

            _refresher = rootView.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            _refresher.Refresh += PullRefreshActivated;
            _messagesList = (ListView) rootView.FindViewById(Resource.Id.message_list);

            messagesListAdapter = new MessageThreadListAdapter(Activity);
            _messagesList.Adapter = messagesListAdapter;

            noMessagesText = rootView.FindViewById<TextView>(Resource.Id.no_messages);

            var progressBar = rootView.FindViewById(Resource.Id.headerProgressBarMessage);
            // The view can be created more than once. The receiver tied to the previous progress
            // bar is unregistered before being replaced, so the old view is not animated.
            if (progressBarAnimator != null)
                LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(progressBarAnimator);
            progressBarAnimator = new MessagingSyncProgressReceiver(progressBar);

            // One receiver is registered under two filters. OnReceive tells them apart by the
            // intent action.
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(progressBarAnimator, 
                new IntentFilter(MessagingSyncService.SYNCROUTINE_IN_PROGRESS));
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(progressBarAnimator,
                new IntentFilter(MessagingSyncService.SYNCROUTINE_DONE));

            // The event is reached through the type, so the handler is removed before it is added.
            // Repeated OnCreateView calls leave exactly one subscription.
            MessagingSyncService.OnMessageListChanged -= OnMessageListChanged;
            MessagingSyncService.OnMessageListChanged += OnMessageListChanged;

            // Called last because it reads from rootView, which is assigned just above.
            toggleOfflineIndicator();

            return rootView;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Subscribed on attach and removed in OnDetach, so the handler is active only while
            // the fragment is attached.
            ConnectivityBroadcastReceiver.OnConnectivityChanged += OnDeviceConnectivityChanged;
        }

        public override void OnDetach()
        {
            base.OnDetach();
            ConnectivityBroadcastReceiver.OnConnectivityChanged -= OnDeviceConnectivityChanged;
        }

        private void PullRefreshActivated(object sender, EventArgs args)
        {
            // Returns at once if a fetch is already scheduled. Otherwise it sets the guard and
            // posts GetMessagesTask 500 ms later on the fragment's view.
            if (refreshInProgress) return;
            
            refreshInProgress = true;

            if (View != null)
            {
                View.PostDelayed((() => { new GetMessagesTask(this).Execute(); }), 500);
            }
        }

        public void PullRefreshFinished()
        {
            // Clears the guard so the next pull can start a fetch, then hides the swipe spinner.
            refreshInProgress = false;
            _refresher.Refreshing = false;
        }

        public override void OnResume()
        {
            base.OnResume();
            Main.Current.LogMessage("Resuming GARROTO Message Thread Screen - OnResume.", LogLevel.INFO,
                "GARROTODriver.MessageThreadScreen");

            // Hides the empty-list text when the adapter already holds threads. Showing it again
            // is left to OnMessageListChanged.
            if (messagesListAdapter != null && messagesListAdapter.Count > 0)
            {
                noMessagesText.Visibility = ViewStates.Gone;
            }

            refreshInProgress = false;

            // OnPause closes and nulls the helper, so a new one is made on each resume. Passing
            // this as the listener routes engine readiness to OnInit.
            if (ttv == null)
            {
                ttv = new TextToVoice(Activity, this);
            }

            // Starts or stops the pending-message timer to match the list's current state.
            checkForUndeliveredMessages();
        }

        public override void OnPause()
        {
            base.OnPause();
            if (ttv != null)
            {
                ttv.Close();
                ttv = null;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            Main.Current.LogMessage("Destroying GARROTO Message Thread Screen - OnDestroy.", LogLevel.INFO,
                "GARROTODriver.MessageThreadScreen");

            MessagingSyncService.OnMessageListChanged -= OnMessageListChanged;
            // Pairs with the registrations in OnCreateView. Stopping the timer next keeps ticks
            // from posting work to an activity that is going away.
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(progressBarAnimator);

            cancelCheckPendingTimer();
        }

        /// <summary>
        /// The handler is marshalled to the UI thread. It is ignored when the fragment has no
        /// activity, and skipped when the view was never created.
        /// </summary>
        protected void OnMessageListChanged(object sender, OnMessageListChangedEventArgs e)
        {
            Main.Current.LogMessage("Received a request to update Message List View.", LogLevel.INFO,
                "GARROTODriver.MessageThreadScreen");

            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    if (Main.Current != null && _messagesList != null)
                    {
                        Main.Current.LogMessage("Checking to see if no messages text can be hidden.", LogLevel.DEBUG,
                            "GARROTODriver.MessageThreadScreen");

                        // The adapter is reloaded before Count is read, so the empty-text decision
                        // uses fresh data.
                        messagesListAdapter.RefreshData();

                        if (messagesListAdapter != null && messagesListAdapter.Count > 0)
                        {
                            if (noMessagesText.Visibility != ViewStates.Gone)
                            {
                                Main.Current.LogMessage("Hiding no messages text.", LogLevel.DEBUG,
                                    "GARROTODriver.MessageThreadScreen");
                                noMessagesText.Visibility = ViewStates.Gone;
                            }
                        }
                        else
                        {
                            noMessagesText.Visibility = ViewStates.Visible;
                        }

                        if (e.ScrollUp)
                        {
                            _messagesList.SmoothScrollToPosition(0);
                        }

                        // A list change can add or remove pending messages, so the timer is
                        // re-evaluated here.
                        checkForUndeliveredMessages();
                    }
                });
            }
        }

        private void OnDeviceConnectivityChanged(object sender, EventArgs e)
        {
            toggleOfflineIndicator();
        }

        private void toggleOfflineIndicator()
        {
            var offlineIndicator = rootView.FindViewById<TextView>(Resource.Id.txtOfflineMessage);

            // In offline mode the indicator is always hidden. Otherwise it is shown only while
            // DeviceManager reports no connection.
            if (Mvx.Resolve<IAppSettingsManager>().IsInOfflineMode)
            {
                offlineIndicator.Visibility = ViewStates.Gone;
            }
            else
            {
                offlineIndicator.Visibility = DeviceManager.IsOnline ?
                ViewStates.Gone :
                ViewStates.Visible;
            }
        }

        private void checkForUndeliveredMessages()
        {
            // The timer is stopped when the list is empty or has nothing pending. It is created
            // only when none exists, so at most one timer runs.
            if (messagesListAdapter == null || messagesListAdapter.Count == 0 || !hasPendingMessages()
            )
            {
                cancelCheckPendingTimer();
            }
            else if (checkPendingTimer == null)
            {
                // The timer fires on a thread-pool thread, first immediately and then every
                // 60000 ms, and hands the check to the UI thread, where the adapter changes.
                checkPendingTimer = new Timer(
                    o =>
                    {
                        // Activity is read once into a local. A detached fragment yields null and
                        // the tick is skipped.
                        var activity = Activity;
                        if (activity == null) return;
                        activity.RunOnUiThread(() =>
                        {
                        // Checked again on the UI thread because the timer may have been cancelled
                        // between the tick and this callback.
                        if (checkPendingTimer == null || messagesListAdapter == null) return;
                        var currentDateTimeLocal = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
                        var messagesToBeUpdated = new List<MessageModel>();
                        List<MessageModel> pendingMessages = messagesListAdapter.GetPendingMessages();

                        foreach (MessageModel message in pendingMessages)
                        {
                            var duration = _commonFunctions.GetTimeDifferenceInSecondsMinutesPrecision(message.CreatedTimeStamp,
                                currentDateTimeLocal);
                            // For example, a difference of 900 collects the message and 840 does
                            // not. Both values are returned by the common time helper.
                            if (duration>=MAX_PENDING_DURATION_SECONDS)
                            {
                                messagesToBeUpdated.Add(message);
                            }
                        }

                        if (messagesToBeUpdated.Count > 0)
                        {
                            // All overdue messages from one tick go to a single background task
                            // together with the adapter to refresh.
                            new UpdateUndeliveredMessageRetries(this, 
                                messagesToBeUpdated,
                                messagesListAdapter).Execute();
                        }
                        });
                    }, null, 0, CHECK_PENDING_INTERVAL_MILLIS);
            }
        }

        /// <summary>
        /// Disposes the timer and clears the field, so a later checkForUndeliveredMessages can
        /// start a new one. It is public so the retry task can stop the timer.
        /// </summary>
        public void cancelCheckPendingTimer()
        {
            if (checkPendingTimer != null)
            {
                checkPendingTimer.Dispose();
                checkPendingTimer = null;
            }
        }

        public bool hasPendingMessages()
        {
            // Relies on the adapter created in OnCreateView. The retry task also calls this from
            // its background thread.
            return messagesListAdapter.GetPendingMessages().Count > 0;
        }

        public void OnInit(OperationResult status)
        {
            // Any status other than Success leaves speech disabled.
            speechEngineReady = status.Equals(OperationResult.Success)?true:false;
        }

        public void sayThis(string sentence)
        {
            // Sentences are dropped while the engine is not ready or while the fragment is paused
            // and the helper is null.
            if (speechEngineReady && ttv != null)
            {
                ttv.SayThisOnceFinished(sentence);
            }
        }
    }

    /// <summary>
    /// Runs the retry update off the UI thread, then refreshes the list on the UI thread, stops the
    /// timer if nothing is still pending, and speaks a not-sent notice.
    /// </summary>
    public class UpdateUndeliveredMessageRetries : AsyncTask
    {
        private readonly MessagingMainScreenFragment _context;
        private bool _morePendingMessages;
        private readonly List<MessageModel> _undeliveredMessages;
        private readonly MessageThreadListAdapter _messagesListAdapter;

        public UpdateUndeliveredMessageRetries(MessagingMainScreenFragment context,
            List<MessageModel> undeliveredMessages, MessageThreadListAdapter messagesListAdapter)
        {
            _context = context;
            _undeliveredMessages = undeliveredMessages;
            _messagesListAdapter = messagesListAdapter;
            // Stays false unless DoInBackground finds pending messages after the update.
            _morePendingMessages = false;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            var _messageManager = Mvx.Resolve<IMessageManager>();
            // Retries for every overdue message are set to the maximum before the pending check
            // below, so the check runs after the update.
            _messageManager.UpdateMessageRetriesToMaximum(_undeliveredMessages);
            // Recorded here so OnPostExecute can decide about the timer on the UI thread.
            _morePendingMessages = _context.hasPendingMessages();

            return null;
        }

        // Once we finish modifying the MessageModels in the background, we can switch the state to FAILED
        protected override void OnPostExecute(Java.Lang.Object param)
        {
            _messagesListAdapter.RefreshData();
            if (!_morePendingMessages)
            {
                _context.cancelCheckPendingTimer();
            }
            // The notice is spoken every time the task completes, whether or not the timer was
            // stopped.
            _context.sayThis(_context.GetString(Resource.String.Message_NotSent));
        }
    }

    /// <summary>
    /// Drives the sync progress bar from the sync service's local broadcasts. The in-progress
    /// action starts the animation, and every other action stops it.
    /// </summary>
    public class MessagingSyncProgressReceiver : BroadcastReceiver
    {
        private readonly View syncProgressBar;
        private readonly AnimationDrawable syncBarAnimation;

        public MessagingSyncProgressReceiver(View syncProgressBar)
        {
            this.syncProgressBar = syncProgressBar;
            // The animation drawable is set as the bar's background, then read back so OnReceive
            // can control it.
            this.syncProgressBar.SetBackgroundResource(Resource.Drawable.loadingMessageThreadAnimation);
            this.syncBarAnimation = this.syncProgressBar.Background as AnimationDrawable;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            switch (intent.Action)
            {
                case MessagingSyncService.SYNCROUTINE_IN_PROGRESS:
                    syncBarAnimation.Start();
                    break;
                default:
                    syncBarAnimation.Stop();
                    // Returning to frame 0 leaves the bar in its idle look instead of whatever
                    // frame it stopped on.
                    syncBarAnimation.SelectDrawable(0);
                    break;
            }
        }
    }
}
