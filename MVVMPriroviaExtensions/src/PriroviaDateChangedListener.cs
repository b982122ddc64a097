/*
 * Bridges Android's date-change callback to a PriroviaDatePicker, turning each picked year, month
 * and day into a DateTime for that picker.
 */
using System;
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;

namespace MVVMPriroviaExtensions
{
    public class PriroviaDateChangedListener: Java.Lang.Object, DatePicker.IOnDateChangedListener
    {
        private readonly PriroviaDatePicker datePicker;

        public PriroviaDateChangedListener(PriroviaDatePicker datePicker)
        {
            this.datePicker = datePicker;
        }

        public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android reports months from 0, so adding 1 maps 0 to January (month 1), as DateTime
            // expects.
            datePicker.InternalSetValueAndRaiseChanged(new DateTime(year, monthOfYear + 1, dayOfMonth));
        }
    }
}
