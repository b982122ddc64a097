/*
 * Base fragment that reports each lifecycle callback it overrides to an insights tracker, and
 * shows field validation errors on text views. Every override sends an event named after the
 * runtime subclass and the callback, then defers to MvxFragment, so tracking happens before the
 * base behaviour runs.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using MvvmCross.Platform;
using MelreNex.US.Insights;
using MvvmCross.Droid.Support.V7.Fragging.Fragments;

namespace MelreNex.Android.US.Fragments
{
	public abstract class BaseFragment : MvxFragment
	{
		/// <summary>
		/// Resolved from the MvvmCross container on first use rather than when the type loads, and
		/// shared by every subclass because the field is static.
		/// </summary>
		private static readonly Lazy<IInsightsUtils> _insightUtils = new Lazy<IInsightsUtils>(() => Mvx.Resolve<IInsightsUtils>());

		/// <summary>
		/// A null or empty message clears the error; otherwise the message is shown as formatted
		/// text and the field requests focus.
		/// </summary>
		protected virtual void SetTextViewErrorFormatted(TextView textView, string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				textView.Error = null;
			}
			else
			{
				textView.ErrorFormatted = FormatMessage(message);
				textView.RequestFocus();
			}
		}

		private ISpanned FormatMessage(string message)
		{
			// The message text is parsed as HTML, so any markup in it is rendered; on phones it is
			// wrapped in small tags, e.g. "Required" becomes "<small> Required </small>".
			return Resources.GetBoolean(Resource.Boolean.isTablet) ? Html.FromHtml(message) : Html.FromHtml(string.Format("<small> {0} </small>", message));
		}

		protected bool IsTablet()
		{
			return Resources.GetBoolean(Resource.Boolean.isTablet);
		}

		#region Event Handlers

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// GetType() gives the runtime subclass, so a subclass named LoginFragment logs
			// "LoginFragment:OnCreateView".
			_insightUtils.Value.Track(string.Format("{0}:OnCreateView", GetType().Name), null);

			return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			_insightUtils.Value.Track(string.Format("{0}:OnCreate", GetType().Name), null);

			base.OnCreate(savedInstanceState);
		}

		public override void OnResume()
		{
			_insightUtils.Value.Track(string.Format("{0}:OnResume", GetType().Name), null);

			base.OnResume();
		}

		public override void OnDetach()
		{
			_insightUtils.Value.Track(string.Format("{0}:OnDetach", GetType().Name), null);

			base.OnDetach();
		}

		public override void OnAttach(Context context)
		{
			_insightUtils.Value.Track(string.Format("{0}:OnAttach", GetType().Name), null);

			base.OnAttach(context);
		}

		public override void OnDestroy()
		{
			_insightUtils.Value.Track(string.Format("{0}:OnDestroy", GetType().Name), null);

			base.OnDestroy();
		}

		public override void OnStart()
		{
			_insightUtils.Value.Track(string.Format("{0}:OnStart", GetType().Name), null);

			base.OnStart();
		}

		public override void OnPause()
		{
			_insightUtils.Value.Track(string.Format("{0}:OnPause", GetType().Name), null);

			base.OnPause();
		}

		public override void OnStop()
		{
			_insightUtils.Value.Track(string.Format("{0}:OnStop", GetType().Name), null);

			base.OnStop();
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			_insightUtils.Value.Track(string.Format("{0}:OnActivityResult", GetType().Name), null);

			base.OnActivityResult(requestCode, resultCode, data);
		}
		#endregion
	}
}
