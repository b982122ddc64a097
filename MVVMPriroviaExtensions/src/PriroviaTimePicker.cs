using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MVVMPriroviaExtensions
{
    /// <summary>
    /// A time picker with a bindable TimeSpan Value. Setting Value shows its hour and minute and
    /// keeps the value as given; a time picked by the user becomes the Value and raises
    /// ValueChanged once the picker is Initialised, so the picker's own starting time never
    /// overwrites the bound value.
    /// </summary>
    public class PriroviaTimePicker : TimePicker
    {
        private TimeSpan _value;
        private bool _settingValue;

        public PriroviaTimePicker(Context context)
            : this(context, null)
        {
        }

        public PriroviaTimePicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _value = new TimeSpan(Hour, Minute, 0);
            TimeChanged += OnTimeChanged;
        }

        public event EventHandler ValueChanged;

        public bool Initialised { get; set; }

        public TimeSpan Value
        {
            get { return _value; }
            set
            {
                _value = value;
                _settingValue = true;
                try
                {
                    Hour = value.Hours;
                    Minute = value.Minutes;
                }
                finally
                {
                    _settingValue = false;
                }
            }
        }

        private void OnTimeChanged(object sender, TimeChangedEventArgs e)
        {
            if (_settingValue || !Initialised)
                return;
            _value = new TimeSpan(e.HourOfDay, e.Minute, 0);
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
