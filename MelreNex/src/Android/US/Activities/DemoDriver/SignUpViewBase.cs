/*
 * Base activity for sign-up screens that binds first-name, last-name and email fields, their error
 * slots and a next button to a SignUpViewModelBase subclass through MvvmCross. OnCreate builds the
 * bindings, letting subclasses add their own through OnBinding, then wires focus and validation
 * events. On ValidationFailed the first field with error text takes focus, and a field gaining
 * focus scrolls its TextInputLayout into view. Back and the toolbar home button both run the view
 * model's BackCommand.
 */
using System;
using System.Linq.Expressions;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.Extensions;
using MelreNex.US.DemoDriver;
using MvvmCross.Binding.BindingContext;

namespace MelreNex.Android.US.Activities.DemoDriver {
    public abstract class SignUpViewBase<T> : AbstractMvxActivity<T> where T : SignUpViewModelBase {
        private EditText _firstName;
        private EditText _lastName;
        private EditText _email;
        private TextInputLayout _firstNameInputLayout;
        private TextInputLayout _lastNameInputLayout;
        private TextInputLayout _emailInputLayout;
        private Button _nextButton;
        private ScrollView _editControlScrollView;

        /// <summary>
        /// Bindings and event hooks reach views and ViewModel through the lazy properties, so both
        /// must be available once base.OnCreate returns.
        /// </summary>
        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            BindViewModel();
            SetUpEvents();
        }

        private void BindViewModel() {
            var set = this.CreateBindingSet<SignUpViewBase<T>, T>();
            set.Bind(FirstName).For("Text").To(t => t.FirstName);
            set.Bind(FirstNameInputLayout).For("Error").To(t => t.FirstNameError);
            set.Bind(LastName).For("Text").To(t => t.LastName);
            set.Bind(LastNameInputLayout).For("Error").To(t => t.LastNameError);
            set.Bind(Email).For("Text").To(t => t.Email);
            set.Bind(EmailInputLayout).For("Error").To(t => t.EmailError);
            set.Bind(NextButton).For("Click").To(t => t.NextCommand);
            // Subclass bindings join the same set before Apply, so all bindings take effect
            // together.
            OnBinding(set);
            set.Apply();
        }

        protected virtual void OnBinding(MvxFluentBindingDescriptionSet<SignUpViewBase<T>, T> bindingSet) { }

        protected virtual void SetUpEvents() {
            FirstName.FocusChange += HandleFocus;
            LastName.FocusChange += HandleFocus;
            Email.FocusChange += HandleFocus;
            ViewModel.ValidationFailed += HandleValidationFailure;
        }

        protected virtual void HandleValidationFailure(object sender, EventArgs e) {
            OnHandleValidationFailure();
        }

        /// <summary>
        /// Checks errors in field order (first name, last name, email) and focuses only the first
        /// non-empty one. It returns true when a base field took focus, so an override can tell
        /// whether its own fields still need checking.
        /// </summary>
        protected virtual bool OnHandleValidationFailure() {
            if (!string.IsNullOrEmpty(ViewModel.FirstNameError)) {
                FirstName.RequestFocus();
                return true;
            }
            if (!string.IsNullOrEmpty(ViewModel.LastNameError)) {
                LastNameInputLayout.RequestFocus();
                return true;
            }
            if (!string.IsNullOrEmpty(ViewModel.EmailError)) {
                Email.RequestFocus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acts only when a view gains focus and its direct parent is a TextInputLayout. The whole
        /// layout, error line included, is scrolled to its top edge when the extension reports it
        /// not fully visible.
        /// </summary>
        protected void HandleFocus(object sender, View.FocusChangeEventArgs e) {
            if (!e.HasFocus)
                return;
            var input = sender as View;
            if (input == null)
                return;
            var layout = input.Parent as TextInputLayout;
            if (layout == null)
                return;
            Rect scrollBounds = new Rect();
            EditControlScrollView.GetHitRect(scrollBounds);
            if (!EditControlScrollView.IsViewFullyVisible(layout))
                EditControlScrollView.SmoothScrollTo(0, layout.Top);
        }

        /// <summary>
        /// Only the IME Done action runs NextCommand and marks the event handled. Other actions
        /// stay unhandled for default processing.
        /// </summary>
        protected void HandleDoneKey(object sender, TextView.EditorActionEventArgs e) {
            if (e.ActionId != global::Android.Views.InputMethods.ImeAction.Done)
                return;
            ViewModel.NextCommand.Execute(null);
            e.Handled = true;
        }

        /// <summary>
        /// Only the toolbar home item is consumed; any other item returns false.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item) {
            switch (item.ItemId) {
                case global::Android.Resource.Id.Home:
                    ViewModel.BackCommand.Execute(null);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Base is not called, so the activity does not finish itself; leaving depends on
        /// BackCommand.
        /// </summary>
        public override void OnBackPressed() {
            ViewModel.BackCommand.Execute(null);
        }

        /// <summary>
        /// Each view property caches its FindViewById result on the first non-null lookup. A null
        /// result is not cached, so the lookup repeats on the next access.
        /// </summary>
        public EditText FirstName {
            get{ return _firstName ?? (_firstName = FindViewById<EditText>(Resource.Id.FirstName)); }
        }

        public EditText LastName {
            get{ return _lastName ?? (_lastName = FindViewById<EditText>(Resource.Id.LastName)); }
        }

        public EditText Email {
            get{ return _email ?? (_email = FindViewById<EditText>(Resource.Id.Email)); }
        }

        public TextInputLayout FirstNameInputLayout {
            get{ return _firstNameInputLayout ?? (_firstNameInputLayout = FindViewById<TextInputLayout>(Resource.Id.FirstNameLayout)); }
        }

        public TextInputLayout LastNameInputLayout {
            get{ return _lastNameInputLayout ?? (_lastNameInputLayout = FindViewById<TextInputLayout>(Resource.Id.LastNameLayout)); }
        }

        public TextInputLayout EmailInputLayout {
            get{ return _emailInputLayout ?? (_emailInputLayout = FindViewById<TextInputLayout>(Resource.Id.EmailLayout)); }
        }

        public Button NextButton {
            get{ return _nextButton ?? (_nextButton = FindViewById<Button>(Resource.Id.NextButton)); }
        }

        public ScrollView EditControlScrollView {
            get{ return _editControlScrollView ?? (_editControlScrollView = FindViewById<ScrollView>(Resource.Id.EditControlScrollView)); }
        }
    }
}
