/*
 * An MvvmCross activity for adjusting a date and time through a TardisViewModel. OnCreate finds
 * the pickers, offset buttons and labels in the TardisView layout, and BindViewModel then connects
 * them. Picker values and an Initialised flag bind to view-model properties, the two labels to the
 * add amounts, and each button's Click to a command. The pickers are disabled, so the user cannot
 * edit them directly and they show the bound values. The toolbar Home item goes back and then
 * tells the view model to start its timer.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;
using MelreNex.Android.US.Activities;
using MvvmCross.Binding.BindingContext;
using Android.Support.Design.Widget;
using MelreNex.Core.US;
using MelreNex.Core.US.ViewModels;
using MVVMPriroviaExtensions;

namespace MelreNex.Android.US
{
    /// <summary>
    /// Registers the activity in the generated Android manifest with the label Tardis.
    /// </summary>
    [Activity(Label = "Tardis")]
    public class TardisView : AbstractMvxActivity<TardisViewModel>
    {
        protected override int LayoutResource
        {
            get { return Resource.Layout.TardisView; }
        }

        private PriroviaTimePicker _timePicker;
        private PriroviaDatePicker _datePicker;
        private RelativeLayout _addMinutesLayout;
        private RelativeLayout _addHoursLayout;
        private RelativeLayout _resetLayout;
        private RelativeLayout _addThirtyMinutesLayout;
        private RelativeLayout _addTwentyFourHoursLayout;
        private TextView _mins;
        private TextView _hours;
        private FloatingActionButton _done;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _datePicker = FindViewById<PriroviaDatePicker>(Resource.Id.datePickerWidget);
            _datePicker.Enabled = false;
            _timePicker = FindViewById<PriroviaTimePicker>(Resource.Id.timePickerWidget);
            _timePicker.Enabled = false;
            _addHoursLayout = FindViewById<RelativeLayout>(Resource.Id.AddHoursLayout);
            _resetLayout = FindViewById<RelativeLayout>(Resource.Id.Reset);
            _addMinutesLayout = FindViewById<RelativeLayout>(Resource.Id.AddMinutesLayout);
            _addThirtyMinutesLayout = FindViewById<RelativeLayout>(Resource.Id.AddThirtyMinutes);
            _addTwentyFourHoursLayout = FindViewById<RelativeLayout>(Resource.Id.AddTwentyFour);
            _hours = FindViewById<TextView>(Resource.Id.Hours);
            _mins = FindViewById<TextView>(Resource.Id.Mins);
            _done = FindViewById<FloatingActionButton>(Resource.Id.Done);

            BindViewModel();
        }

        private void BindViewModel()
        {
            // Bindings are collected in this set and take effect only when Apply is called at the
            // end.
            var bindingSet = this.CreateBindingSet<TardisView, TardisViewModel>();

            bindingSet.Bind(_timePicker)
                      .For(v => v.Value)
                      .To(vm => vm.Time);

            bindingSet.Bind(_timePicker)
                      .For(v => v.Initialised)
                      .To(vm => vm.Initialised);

            bindingSet.Bind(_datePicker)
                      .For(v => v.Value)
                      .To(vm => vm.Date);

            bindingSet.Bind(_hours)
                      .For(v => v.Text)
                      .To(vm => vm.AddHours);

            bindingSet.Bind(_mins)
                      .For(v => v.Text)
                      .To(vm => vm.AddMinutes);

            // Click is named as a string event binding; the Done button runs ApplyDateTimeCommand.
            bindingSet.Bind(_done)
                      .For("Click")
                      .To(t => t.ApplyDateTimeCommand);

            bindingSet.Bind(_addHoursLayout)
                      .For("Click")
                      .To(vm => vm.AddHoursCommand);

            bindingSet.Bind(_addMinutesLayout)
                      .For("Click")
                      .To(vm => vm.AddMinutesCommand);

            bindingSet.Bind(_addThirtyMinutesLayout)
                      .For("Click")
                      .To(vm => vm.AddThirtyMinutesCommand);

            bindingSet.Bind(_addTwentyFourHoursLayout)
                      .For("Click")
                      .To(vm => vm.AddTwentyFourHoursCommand);

            bindingSet.Bind(_resetLayout)
                      .For("Click")
                      .To(vm => vm.ResetCommand);

            bindingSet.Apply();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home is the toolbar Up button id. It is handled like a back press, and the view
                // model is told afterwards to start its timer.
                case global::Android.Resource.Id.Home:
                    {
                        OnBackPressed();
                        ViewModel.StartTimerAfterBackPressed();
                        break;
                    }
            }
            // Returns true for every item, so all selections count as handled here, even those not
            // matched above.
            return true;
        }
    }
}
