/*
 * Two-way MvvmCross target binding for a PriroviaDatePicker's Value. The constructor subscribes to
 * the picker's ValueChanged event, and each event passes the current Value back through
 * FireValueChanged. Dispose removes that subscription.
 */
using System;
using System.Reflection;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace MVVMPriroviaExtensions
{
    public class PriroviaDatePickerValueTargetBinding: MvxPropertyInfoTargetBinding<PriroviaDatePicker>
    {
        public PriroviaDatePickerValueTargetBinding(object target, PropertyInfo targetPropertyInfo): base(target, targetPropertyInfo)
        {
            var datePicker = this.View;
            // With no view there is nothing to subscribe to, so construction stops after tracing
            // the error and no change is ever reported.
            if (datePicker == null)
            {
                MvxBindingTrace.Trace("Error - datePicker is null in PriroviaDatePickerValueTargetBinding");
                return;
            }
            datePicker.ValueChanged += DatePickerOnValueChanged;
        }
        
        private void DatePickerOnValueChanged(object sender, EventArgs args)
        {
            FireValueChanged(this.View.Value);
        }

        public override MvxBindingMode DefaultMode { get { return MvxBindingMode.TwoWay; } }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            // Unsubscribing on disposal stops the picker's event from keeping this binding
            // referenced and calling into it afterwards.
            if (isDisposing)
            {
                var datePicker = View;
                if (datePicker != null)
                {
                    datePicker.ValueChanged -= DatePickerOnValueChanged;
                }
            }            
        }
    }
}
