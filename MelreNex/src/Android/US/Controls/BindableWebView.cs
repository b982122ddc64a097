using Android.Content;
using Android.Util;
using Android.Webkit;

namespace MelreNex.Android.US.Controls
{
	/// <summary>
	/// A web view whose page, a file in the app's assets, is bound.
	/// </summary>
	public class BindableWebView : WebView
	{
		private string _assestsUrl;

		public BindableWebView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		/// <summary>
		/// The asset's file name; setting it loads the page.
		/// </summary>
		public string AssestsUrl
		{
			get { return _assestsUrl; }
			set
			{
				_assestsUrl = value;
				if (!string.IsNullOrEmpty(value))
				{
					LoadUrl("file:///android_asset/" + value);
				}
			}
		}
	}
}
