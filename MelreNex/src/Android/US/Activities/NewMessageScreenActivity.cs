/*
 * Lets the driver compose a new message or a reply by typing or tapping quick messages, then send
 * it from the action bar. OnCreate preloads a send sound on a worker thread, reads the reply-to ID
 * and sender alias from the intent, and wires the text and list handlers. OnResume and
 * settings-change events reload the quick messages into the list. Sending plays the sound, hands
 * the text to the message manager on a new thread, starts the send-all service with a
 * reset-backoff extra, and closes the screen at once. A flag on Main records whether this screen
 * is in the foreground.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Android.US.Adapters;
using MvvmCross.Platform;
using System.Threading;
using System;
using MelreNex.US.Logging;
using MelreNex.US;
using Android.Media;
using Android.Text;

namespace MelreNex.Android.US.Activities
{
	[Activity(Label = "New Message", Icon = "@drawable/ic_launcher_garroto", NoHistory = true)]
	public class NewMessageScreenActivity : BaseActivity
    {
        private ListView _quickMessagesListView;
        private IList<QuickMessageModel> _quickMessages;
        /// <summary>
        /// The last toast is kept so a new one can cancel it first, which stops toasts from
        /// queueing up behind each other.
        /// </summary>
        private Toast _toastMessage;
        /// <summary>
        /// Created or reset on a background thread in OnCreate; released and set to null once a
        /// send sound finishes.
        /// </summary>
        private MediaPlayer _mediaPlayer;
        private EditText _messageEditText;
        /// <summary>
        /// Defaults to -1 when the screen was opened without a reply ID; it is passed unchanged to
        /// SendNewMessage.
        /// </summary>
        private int _originalMessageId;
        private string _fromAlias;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);

            var inflater = MenuInflater;
            inflater.Inflate(Resource.Menu.new_message_options_menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every path returns true, including unlisted items, so the menu event is always
            // reported as handled.
            switch (item.ItemId)
            {
                case global::Android.Resource.Id.Home:
                    Finish();
                    return true;
                case Resource.Id.ActionClearText:
                    _messageEditText.Text = string.Empty;
                    return true;
                case Resource.Id.ActionSendMessage:
					// Text that is only whitespace counts as empty and shows a toast instead of
					// sending.
					if (!string.IsNullOrWhiteSpace(_messageEditText.Text))
					{
						_mediaPlayer.Start();
						// The player is released after the tick finishes playing, and nulling the
						// field makes the check skip any later call.
						_mediaPlayer.Completion += (s, e) =>
						{
							if (_mediaPlayer != null)
							{
								_mediaPlayer.Release();
								_mediaPlayer = null;
							}
						};
						// The manager call and the service start run on a new thread so they do
						// not block the UI. Finish below runs without waiting for that thread.
						ThreadStart sendNewMessage = delegate
                        {
                            Mvx.Resolve<IMessageManager>().SendNewMessage(_messageEditText.Text, _originalMessageId, _fromAlias);

							//Send Message now using the Send All Message Service
							var intent = new Intent("GARROTODriver.SendAllMessages");
							// Setting the package makes this action-based intent explicit to this
							// app.
							intent.SetPackage(PackageName);
							intent.PutExtra("GARROTODriver.ResetBackoff", true);
                            StartService(intent);							
						};

						var methodCaller = new Thread(sendNewMessage);
						methodCaller.Start();
						Finish();
					}
					else
					{
						_toastMessage?.Cancel();
						_toastMessage = Toast.MakeText(this, GetString(Resource.String.MessagesEmptyMessage), ToastLength.Long);
						_toastMessage.Show();
					}
                    return true;
            }
            return true;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Logger.LogMessage("Starting GARROTO New Message Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.NewMessageScreen");

            // Loading the sound off the UI thread keeps it from delaying the screen opening. If a
            // player already exists, it is reset instead of created again.
            ThreadStart mediaPreloadRunner = delegate
            {
                if (_mediaPlayer == null)
                {
                    _mediaPlayer = MediaPlayer.Create(this, Resource.Raw.tickSend);
                }
                else
                {
                    _mediaPlayer.Reset();
                }
            };
            var mediaPreloadThread = new Thread(mediaPreloadRunner);
            mediaPreloadThread.Start();

            SettingsManager.OnSettingsChanged += OnSettingsChanged;

            _originalMessageId = Intent.GetIntExtra("GARROTODriver.ReplyToMessageOriginalID", -1);
            _fromAlias = Intent.GetStringExtra("GARROTODriver.ReplyToMessageOriginalFrom");
            Logger.LogMessage("Replying to message with ID " + _originalMessageId.ToString() + " and fromAlias " + _fromAlias, LogLevel.Debug, "GARROTODriver.NewMessageScreen");

            // The soft keyboard stays hidden until the driver taps the text field.
            Window.SetSoftInputMode(SoftInput.StateHidden);

            _messageEditText = FindViewById<EditText>(Resource.Id.PopUpTextEditMessageText);
            // At 500 characters or more a toast warns the driver; the layout's maxLength keeps the
            // text to 500.
            _messageEditText.TextChanged += delegate
            {
				if (_messageEditText.Text.Length >= 500)
				{
					_toastMessage?.Cancel();
					_toastMessage = Toast.MakeText(this, GetString(Resource.String.SUTS_MAX_CHARACTERS_REACHED), ToastLength.Short);
					_toastMessage.Show();
				}
			};

	        _quickMessagesListView = FindViewById<ListView>(Resource.Id.NewMessageQuickMessagesListView);
            _quickMessagesListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                
                // The tapped text gets a trailing space, plus a leading space when text already
                // exists. Tapping "Yes" then "OK" gives "Yes " and then "Yes  OK ".
                if (string.IsNullOrEmpty(_messageEditText.Text))
                {
                    _messageEditText.Append(_quickMessages[e.Position].Text + " ");
                }
                else {
                    _messageEditText.Append(" " + _quickMessages[e.Position].Text + " ");
                }
                
                if (_messageEditText.Text.Length >= 500)
                {
                    _toastMessage?.Cancel();
                    _toastMessage = Toast.MakeText(this, GetString(Resource.String.SUTS_MAX_CHARACTERS_REACHED), ToastLength.Short);
                    _toastMessage.Show();
				}
            };

        }

        protected override int LayoutResource => Resource.Layout.NewMessageScreenActivity;

        protected override void OnResume()
        {
            base.OnResume();
            Logger.LogMessage("Resuming GARROTO new Message Screen - OnResume.", LogLevel.Debug, "GARROTODriver.NewMessageScreen");
            SetQuickMessagesDisplay();
			// True while resumed and false after OnPause, so other code can tell whether this
			// screen is showing.
			Main.CurrentActivityIsNewMessage = true;
		}

		protected override void OnPause()
        {
            base.OnPause();
            Logger.LogMessage("Pausing GARROTO New Message Screen - OnPause.", LogLevel.Debug);
            _toastMessage?.Cancel();
			Main.CurrentActivityIsNewMessage = false;
		}

		protected override void OnDestroy()
        {
            base.OnDestroy();
            Logger.LogMessage("Destroying GARROTO New Message Screen - OnDestroy.", LogLevel.Debug, "GARROTODriver.NewMessageScreen");
            // The settings event is static, so unsubscribing here stops it calling back into, and
            // holding on to, a destroyed activity.
            SettingsManager.OnSettingsChanged -= OnSettingsChanged;
        }

        private void OnSettingsChanged(object sender, System.EventArgs e)
        {
            SetQuickMessagesDisplay();
        }

        private void SetQuickMessagesDisplay()
        {
            // The fetch runs on the calling thread, which may be the settings-event thread; only
            // the view changes are posted to the UI thread.
            _quickMessages = Mvx.Resolve<ISettingsManager>().GetAllQuickMessages();

            RunOnUiThread(() =>
            {
                if (_quickMessages.Count > 0)
                {
                    // The "no quick messages" text is hidden once any quick messages exist.
                    var noQuickMessagesText = FindViewById<TextView>(Resource.Id.NewMessageNoQuickMessagesText);
                    noQuickMessagesText.Visibility = ViewStates.Gone;
                }

                _quickMessagesListView.Adapter =
                    new QuickMessageListAdapter(this, _quickMessages);
            });
        }
    }
}
