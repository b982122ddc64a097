using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MVVMPriroviaExtensions
{
    /// <summary>
    /// A date picker with a bindable DateTime Value. Every change of the picked date, by the user
    /// or through Value, comes back through PriroviaDateChangedListener and raises ValueChanged.
    /// </summary>
    public class PriroviaDatePicker : DatePicker
    {
        private DateTime _value;

        public PriroviaDatePicker(Context context)
            : this(context, null)
        {
        }

        public PriroviaDatePicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _value = new DateTime(Year, Month + 1, DayOfMonth);
            Init(Year, Month, DayOfMonth, new PriroviaDateChangedListener(this));
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// The picked date. Setting it moves the picker to that day; the time of day is not kept.
        /// </summary>
        public DateTime Value
        {
            get { return _value; }
            set { UpdateDate(value.Year, value.Month - 1, value.Day); }
        }

        internal void InternalSetValueAndRaiseChanged(DateTime value)
        {
            _value = value;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
