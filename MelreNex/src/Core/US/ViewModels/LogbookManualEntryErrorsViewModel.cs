/*
 * Shows the validation errors of a logbook manual entry in a dialog. Init copies the current
 * validation result from the manual entry manager, fills Items and builds a window title whose
 * wording depends on the error count. Setting Items also raises change notice for NumberOfErrors.
 * The OK command just closes this view model.
 */
using System.Collections.Generic;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Models;
using MelreNex.US.MVVM;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.ViewModels
{
    public class LogbookManualEntryErrorsViewModel : MvxViewModel
    {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ILogbookManualEntryManager _logbookManualEntryManager;

        private ManualEntryValidationResult _manualEntryValidationResult;

        private string _windowTitle;
        private IList<ManualEntryError> _items;
        private System.Windows.Input.ICommand _okCommand;

        public LogbookManualEntryErrorsViewModel(
            IMvxMessenger mvxMessenger,
            ILogbookManualEntryManager logbookManualEntryManager)
        {
            _mvxMessenger = mvxMessenger;
            _logbookManualEntryManager = logbookManualEntryManager;
        }

        public void Init()
        {
            _manualEntryValidationResult = _logbookManualEntryManager.ManualEntryValidationResult;
            // With no result from the manager, Items and WindowTitle stay unset.
            if (_manualEntryValidationResult != null)
            {
                Items = _manualEntryValidationResult.ValidationErrors;
                // Example: 3 errors give "Error saving changes, 3 Errors", while 1 or 0 errors use
                // the singular "Error".
                WindowTitle = string.Format(_manualEntryValidationResult.ValidationErrors.Count > 1
                    ? "Error saving changes, {0} Errors"
                    : "Error saving changes, {0} Error", _manualEntryValidationResult.ValidationErrors.Count);
            }
        }

        public void Destroy() 
        {
        }

        public string WindowTitle
        {
            get { return _windowTitle; }
            set { _windowTitle = value; RaisePropertyChanged(() => WindowTitle);}
        }

        /// <summary>
        /// Derived from Items and has no setter, so the Items setter raises its change notice.
        /// </summary>
        public string NumberOfErrors => $"{Items.Count}";

        public IList<ManualEntryError> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
                RaisePropertyChanged(() => NumberOfErrors);
            }
        }

        public System.Windows.Input.ICommand OkCommand
        {
            // Built on first read and reused after that.
            get { return _okCommand ?? (_okCommand = new TrackedCommand(AcceptErrors, "OkCommand", null)); }
        }

        private void AcceptErrors()
        {
            Close(this);
        }
    }
}
