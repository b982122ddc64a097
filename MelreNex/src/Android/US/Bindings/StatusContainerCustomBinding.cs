using System;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MelreNex.Android.US.Bindings
{
	/// <summary>
	/// Binds a layout's background to a drawable resource id.
	/// </summary>
	public class StatusContainerCustomBinding : MvxTargetBinding
	{
		public StatusContainerCustomBinding(LinearLayout layout)
			: base(layout)
		{
		}

		public override Type TargetType { get { return typeof(int); } }

		public override void SetValue(object value)
		{
			((LinearLayout)Target).SetBackgroundResource((int)value);
		}
	}
}
