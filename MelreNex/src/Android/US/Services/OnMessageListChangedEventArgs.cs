using System;

namespace MelreNex.Android.US.Services
{
	public class OnMessageListChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Whether the list scrolls to its top, where new messages are.
		/// </summary>
		public bool ScrollUp { get; set; }
	}
}
