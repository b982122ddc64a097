using System;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MelreNex.Android.US.Bindings
{
	/// <summary>
	/// Binds a layout's background to whether the device is online.
	/// </summary>
	public class DeviceConnectivityContainerCustomBinding : MvxTargetBinding
	{
		public DeviceConnectivityContainerCustomBinding(LinearLayout layout)
			: base(layout)
		{
		}

		public override Type TargetType { get { return typeof(bool); } }

		public override void SetValue(object value)
		{
			((LinearLayout)Target).SetBackgroundResource((bool)value ? Resource.Drawable.mode_online : Resource.Drawable.mode_offline);
		}
	}
}
