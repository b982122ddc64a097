using Android.App;
using Android.Content;
using Android.Webkit;
using Uri = Android.Net.Uri;

namespace MelreNex.Android.US.Controls.Web
{
	/// <summary>
	/// Keeps the help's web pages in its web view; other links (mail, phone) open in the app
	/// that handles them.
	/// </summary>
	public class LogbookWebViewClient : WebViewClient
	{
		private readonly WebView _webView;
		private readonly Activity _activity;

		public LogbookWebViewClient(WebView webView, Activity activity)
		{
			_webView = webView;
			_activity = activity;
		}

		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			if (url.StartsWith("http"))
			{
				return false;
			}
			_activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse(url)));
			return true;
		}
	}
}
