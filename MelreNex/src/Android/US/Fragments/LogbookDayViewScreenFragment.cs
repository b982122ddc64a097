/*
 * A fragment that inflates the logbook day view layout through MvvmCross binding inflation, so the
 * layout's bindings attach to the fragment's binding context. It adds no behaviour of its own.
 */
using System;

using Android.OS;
using Android.Util;
using Android.Widget;
using MelreNex.Android.US.DependencyInjection;
using MelreNex.Android.US.Messages;
using Object = Java.Lang.Object;

using MvvmCross.Binding.BindingContext;

using MvvmCross.Binding.Droid.BindingContext;
using MelreNex.Core.US.ViewModels;
using MelreNex.Core.US.Enums;

namespace MelreNex.Android.US.Fragments
{
	using FragmentTransaction = global::Android.Support.V4.App.FragmentTransaction;
	using Fragment = global::Android.Support.V4.App.Fragment;

	using Context = global::Android.Content.Context;
	using Intent = global::Android.Content.Intent;
	using BroadcastReceiver = global::Android.Content.BroadcastReceiver;
	using IntentFilter = global::Android.Content.IntentFilter;

	using Bundle = global::Android.OS.Bundle;

	using Color = global::Android.Graphics.Color;
	using Paint = global::Android.Graphics.Paint;

	using View = global::Android.Views.View;
	using ViewGroup = global::Android.Views.ViewGroup;
	using LayoutInflater = global::Android.Views.LayoutInflater;
	using IMenu = global::Android.Views.IMenu;
	using IMenuItem = global::Android.Views.IMenuItem;
	using MenuInflater = global::Android.Views.MenuInflater;
	
	public class LogbookDayViewScreenFragment : BaseFragment
	{
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{						
			base.OnCreateView (inflater, container, savedInstanceState);

			// The view from the base call is discarded, and the layout is bound with a null
			// parent, so the container's layout parameters do not apply to the returned view.
			return this.BindingInflate (Resource.Layout.logbook_day_view_screen_fragment, null);
		}
	}
}
