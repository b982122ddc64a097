/*
 * Lets the user move the app's clock to a chosen local date and time. Start pauses all timers and
 * loads the current local time into Time and Date. The add commands step Time forward one minute
 * or hour at a time, rolling Date over at midnight and tallying the offset in AddHours and
 * AddMinutes. ApplyDateTime converts the result to UTC, passes it to TimeManager, saves it in
 * settings and resumes timers. Leaving by back relies on StartTimerAfterBackPressed to run the
 * timers paused in Start again.
 */
using MelreNex.US.Settings;
using MelreNex.US.Time;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using System;
using System.Windows.Input;
using MelreNex.Core.US.Managers;
using MelreNex.US.MVVM;

namespace MelreNex.Core.US.ViewModels
{
    public class TardisViewModel : BaseViewModel
    {
        private readonly ISettings _settings;

        private readonly ITimeManager _timeManager;

        private ICommand _applyDateTimeCommand;
        /// <summary>
        /// Each command is created on first access and cached in its backing field.
        /// </summary>
        public ICommand ApplyDateTimeCommand => _applyDateTimeCommand ?? (_applyDateTimeCommand = new MvxCommand(ApplyDateTime));
        private ICommand _addMinutesCommand;
        private ICommand _addTwentyFourHoursCommand;
        public ICommand AddMinutesCommand => _addMinutesCommand ?? (_addMinutesCommand = new MvxCommand(AddMinutesToTime));
        private ICommand _addThirtyMinutesCommand;
        public ICommand AddThirtyMinutesCommand => _addThirtyMinutesCommand ?? (_addThirtyMinutesCommand = new MvxCommand(AddThirtyMinutesToTime));

        private ICommand _addHoursCommand;
        public ICommand AddHoursCommand => _addHoursCommand ?? (_addHoursCommand = new MvxCommand(AddHoursToTime));

        private ICommand _resetCommand;
        public ICommand AddTwentyFourHoursCommand => _addTwentyFourHoursCommand ?? (_addTwentyFourHoursCommand = new MvxCommand(AddTwentyFourHoursToTime));
        public ICommand ResetCommand => _resetCommand ?? (_resetCommand = new MvxCommand(ResetToOriginalTime));

        private bool _initialised;
        public bool Initialised
        {
            get => _initialised;
            set => SetProperty(ref _initialised, value);
        }

        /// <summary>
        /// Time of day being edited. Repeated adds can push it past one day, so its hour is read
        /// through new DateTime(Time.Ticks), which drops whole days.
        /// </summary>
        private TimeSpan _time;
        public TimeSpan Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        private DateTime _date;
        public DateTime Date
        {
            get => _date;
            set => SetProperty(ref _date, value);
        }

        /// <summary>
        /// Running tally of hours added since Start or the last reset; only the commands can set
        /// it.
        /// </summary>
        private int _addHours;
        public int AddHours
        {
            get => _addHours;
            private set => SetProperty(ref _addHours, value);
        }

        /// <summary>
        /// Running tally of minutes added, kept below 60 by carrying whole hours into AddHours.
        /// </summary>
        private int _addMinutes;
        public int AddMinutes
        {
            get => _addMinutes;
            private set => SetProperty(ref _addMinutes, value);
        }

        public TardisViewModel(ISettings settings, ITimeManager timeManager)
        {
            _settings = settings;
            _timeManager = timeManager;
        }

        public override void Start()
        {
            base.Start();
            _timeManager.PauseAllTimers();
            // Seconds are kept, so the edited time starts at the current local time.
            Time = new TimeSpan(_timeManager.CurrentDateTimeLocal.Hour, _timeManager.CurrentDateTimeLocal.Minute, _timeManager.CurrentDateTimeLocal.Second);
            Date = _timeManager.CurrentDateTimeLocal;
            Initialised = true;
        }

        void ApplyDateTime()
        {

            // Builds the target from Date's calendar day and Time's hour, minute and second. Whole
            // days in Time are ignored, because midnight crossings were already moved into Date.
            // The Kind comes from Date, which ConvertTimeToUtc checks against the source time
            // zone.
            var timeDate = new DateTime(Date.Year, Date.Month, Date.Day, new DateTime(Time.Ticks).Hour, new DateTime(Time.Ticks).Minute, new DateTime(Time.Ticks).Second, Date.Kind);
            var updatedConvertedUtcTimeBackdoor = TimeZoneInfo.ConvertTimeToUtc(timeDate, _timeManager.CurrentTimeZoneInfo); 

            TimeManager.AdjustDateTimeUITestBackdoor(updatedConvertedUtcTimeBackdoor);
            // Stored as a round-trip ISO 8601 string of the UTC time.
            _settings.TardisDateTime = updatedConvertedUtcTimeBackdoor.ToString("o");
     
            _timeManager.EnableAllTimers();
            Close(this);
        }


        void AddThirtyMinutesToTime()
        {
            // Steps one minute at a time so each step gets its own midnight check; one 30-minute
            // jump could pass 00:00 without ever landing on it.
            for (int i = 0; i < 30; i++) AddMinutesToTime();
        }

        void ResetToOriginalTime()
        {
            AddMinutes = 0;
            AddHours = 0;
            Time = new TimeSpan(_timeManager.CurrentDateTimeLocal.Hour, _timeManager.CurrentDateTimeLocal.Minute, _timeManager.CurrentDateTimeLocal.Second);
            Date = _timeManager.CurrentDateTimeLocal;
        }

        void AddTwentyFourHoursToTime()
        {
            // Stepped hourly for the same reason; 24 steps from any time cross midnight once, so
            // Date moves on by exactly one day.
            for (int i = 0; i < 24; i++) AddHoursToTime();
        }

        void AddHoursToTime()
        {
            AddHours++;
            Time = Time.Add(TimeSpan.FromHours(1));
            // For example, 23:30 plus one hour gives 24:30, whose hour reads as 0, so Date moves
            // to the next day.
            if (new DateTime(Time.Ticks).Hour == 0) Date = Date.AddDays(1);
        }

        void AddMinutesToTime()
        {
            AddMinutes++;
            Time = Time.Add(TimeSpan.FromMinutes(1));
            // Only an hour and minute of 00:00 advances Date; single-minute steps always land on
            // it when crossing midnight, whatever the seconds.
            if (new DateTime(Time.Ticks).Hour == 0 && new DateTime(Time.Ticks).Minute == 0) Date = Date.AddDays(1);
            // Carries whole hours into AddHours, so 75 added minutes read as 1 hour 15 minutes.
            while (AddMinutes >= 60)
            {
                AddMinutes -= 60;
                AddHours += 1;
            }
        }

        /// <summary>
        /// Resumes the timers paused in Start when the view is left without applying a new time.
        /// </summary>
        public void StartTimerAfterBackPressed()
        {
            _timeManager.EnableAllTimers();
        }
    }


}
