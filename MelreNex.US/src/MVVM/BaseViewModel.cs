using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace MelreNex.US.MVVM
{
    public class BaseViewModel : MvxViewModel
    {
        private ICommand _backCommand;

        /// <summary>
        /// This is created once and tracked as "BackCommand". Executing it closes this view model.
        /// </summary>
        public ICommand BackCommand => _backCommand ?? (_backCommand = new TrackedCommand(() => Close(this), "BackCommand"));

        /*
         * MvvmCross has no way to show a view model with the back stack cleared, so this sends a
         * hint that the Android presenter handles by starting the view as the only activity in a
         * new task.
         */
        public void ShowViewModelWithoutBackStack<T>()
        {
            // This only sends a presentation hint and does not navigate by itself.
            ChangePresentation(new ShowViewModelWithoutBackStackPresentationHint(typeof(T)));
        }
    }
}
