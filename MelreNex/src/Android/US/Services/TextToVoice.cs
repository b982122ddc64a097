using Android.Content;
using Android.Speech.Tts;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Speaks sentences through the device's speech engine; the listener hears when the engine
	/// is ready.
	/// </summary>
	public class TextToVoice : ITextToSpeechAndroidService
	{
		private TextToSpeech _textToSpeech;

		public TextToVoice(Context context, TextToSpeech.IOnInitListener listener)
		{
			_textToSpeech = new TextToSpeech(context, listener);
		}

		/// <summary>
		/// Speaks at once, cutting off what is being said.
		/// </summary>
		public void SayThis(string sentence)
		{
			_textToSpeech?.Speak(sentence, QueueMode.Flush, null);
		}

		/// <summary>
		/// Speaks after what is being said.
		/// </summary>
		public void SayThisOnceFinished(string sentence)
		{
			_textToSpeech?.Speak(sentence, QueueMode.Add, null);
		}

		public void Close()
		{
			_textToSpeech?.Shutdown();
			_textToSpeech = null;
		}
	}
}
