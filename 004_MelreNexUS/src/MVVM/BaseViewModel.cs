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
         * https://github.com/MvvmCross/MvvmCross/issues/223
         */
        public void ShowViewModelWithoutBackStack<T>()
        {
            // This only sends a presentation hint and does not navigate by itself.
            ChangePresentation(new ShowViewModelWithoutBackStackPresentationHint(typeof(T)));
        }
    }
}
