/*
 * Takes a sentence to be spoken through text-to-speech.
 */
namespace MelreNex.Android.US.Services {
	public interface ITextToSpeechAndroidService {
		void SayThis(string sentence);
	}
}
