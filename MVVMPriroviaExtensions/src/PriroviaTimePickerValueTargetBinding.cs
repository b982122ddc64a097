/*
 * Mirrors the date binding for a PriroviaTimePicker. It defaults to two-way mode, reports each
 * ValueChanged event's current Value to the bound source, and detaches the handler on disposal.
 */
using System;
using System.Reflection;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace MVVMPriroviaExtensions
{
    public class PriroviaTimePickerValueTargetBinding: MvxPropertyInfoTargetBinding<PriroviaTimePicker>
    {
        public PriroviaTimePickerValueTargetBinding(object target, PropertyInfo targetPropertyInfo): base(target, targetPropertyInfo)
        {
            var timePicker = this.View;
            // A missing view is only traced, not thrown, so the binding stays inert instead of
            // failing construction.
            if (timePicker == null)
            {
                MvxBindingTrace.Trace("Error - timePicker is null in PriroviaTimePickerValueTargetBinding");
                return;
            }
            timePicker.ValueChanged += TimePickerOnValueChanged;
        }
        
        private void TimePickerOnValueChanged(object sender, EventArgs args)
        {
            // Reads Value at event time rather than from the event arguments, which carry no time.
            FireValueChanged(this.View.Value);
        }

        public override MvxBindingMode DefaultMode { get { return MvxBindingMode.TwoWay; } }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            // Runs only for explicit disposal, removing the handler so later picker changes no
            // longer reach this binding.
            if (isDisposing)
            {
                var timePicker = View;
                if (timePicker != null)
                {
                    timePicker.ValueChanged -= TimePickerOnValueChanged;
                }
            }            
        }
    }
}
