/*
 * Backs the start page with two navigation commands, plus a subtitle chosen by whether the current
 * driver is a demo driver.
 */
using System.Windows.Input;
using MelreNex.US.DemoDriver;
using MelreNex.US.MVVM;
using MelreNex.US.ResourceLookup;

namespace MelreNex.Core.US.ViewModels
{
    /// <summary>
    /// The start page: opens the logbook or the vehicle inspection.
    /// </summary>
    public class LandingPageViewModel : BaseViewModel
    {
        private readonly IStringResources _stringResources;
        private readonly IDemoDriverManager _demoDriverManager;

        public LandingPageViewModel(IStringResources stringResources, IDemoDriverManager demoDriverManager)
        {
            _stringResources = stringResources;
            _demoDriverManager = demoDriverManager;
        }

        private ICommand _showLogbookCommand;
        /// <summary>
        /// Each command is created on first read and then reused, so bindings always see one
        /// instance; the string passed with it is the command's name.
        /// </summary>
        public ICommand ShowLogbookCommand => _showLogbookCommand ?? (_showLogbookCommand = new TrackedCommand(() => ShowViewModel<PeriodTimeLinesViewModel>(), "ShowLogbookCommand"));

        private ICommand _showVehicleInspectionCommand;
        public ICommand ShowVehicleInspectionCommand => _showVehicleInspectionCommand ?? (_showVehicleInspectionCommand = new TrackedCommand(() => ShowViewModel<InspectionViewModel>(), "ShowVehicleInspectionCommand"));

        /// <summary>
        /// A demo driver sees the demo subtitle.
        /// </summary>
        public string AppSubtitle => _demoDriverManager.IsDemoDriver ? _stringResources.DemoAppSubtitle : _stringResources.AppSubtitle;
    }
}
