/*
 * Acts on a GCM message's Bundle of key-value data in a single Interpret call.
 */
using Android.OS;

namespace MelreNex.Android.US.GCM
{
	internal interface IGcmMessageInterpreter
	{
		void Interpret(Bundle bundle);
	}
}
