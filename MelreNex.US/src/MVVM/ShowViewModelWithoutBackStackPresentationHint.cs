/*
 * Carries the view model type for the hint that shows a view with no back stack.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace MelreNex.US.MVVM
{
    public class ShowViewModelWithoutBackStackPresentationHint : MvxPresentationHint
    {
        public Type ViewModelType { get; }

        public ShowViewModelWithoutBackStackPresentationHint(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        /// <summary>
        /// Takes the runtime type of the instance, so a null view model throws.
        /// </summary>
        public ShowViewModelWithoutBackStackPresentationHint(IMvxViewModel viewModel) : this(viewModel.GetType())
        {
        }
    }
}
