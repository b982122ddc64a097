/*
 * Adds the cell number, ZIP code and organization to the sign-up base screen. Text is bound to the
 * edit fields, and errors are bound to their TextInputLayout wrappers. When validation fails,
 * focus moves to the first field with an error, in this order: the base's fields, then the cell
 * number, then the ZIP code.
 */
using Android.App;
using Android.Support.Design.Widget;
using Android.Widget;
using MelreNex.US.DemoDriver;
using MvvmCross.Binding.BindingContext;

namespace MelreNex.Android.US.Activities.DemoDriver
{
	/// <summary>
	/// A demo driver's request for more information: the sign-up fields, prefilled, and the cell
	/// number, ZIP code and organization.
	/// </summary>
	[Activity(Label = "Request More Information")]
	public class RequestMoreInformationView : SignUpViewBase<RequestMoreInformationViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.RequestMoreInformation; } }

		/// <summary>
		/// The organization is bound for text only; it has no error binding.
		/// </summary>
		protected override void OnBinding(MvxFluentBindingDescriptionSet<SignUpViewBase<RequestMoreInformationViewModel>, RequestMoreInformationViewModel> bindingSet)
		{
			bindingSet.Bind(CellNumber).For("Text").To(t => t.CellNumber);
			bindingSet.Bind(FindViewById<TextInputLayout>(Resource.Id.cell_number_layout)).For("Error").To(t => t.CellNumberError);
			bindingSet.Bind(ZipCode).For("Text").To(t => t.ZipCode);
			bindingSet.Bind(FindViewById<TextInputLayout>(Resource.Id.zip_code_layout)).For("Error").To(t => t.ZipCodeError);
			bindingSet.Bind(FindViewById<EditText>(Resource.Id.organization)).For("Text").To(t => t.OrganizationName);
		}

		protected override void SetUpEvents()
		{
			base.SetUpEvents();
			// These two fields get the HandleFocus handler from the base class.
			CellNumber.FocusChange += HandleFocus;
			ZipCode.FocusChange += HandleFocus;
		}

		/// <summary>
		/// After the name and email, the cell number, then the ZIP code.
		/// </summary>
		protected override bool OnHandleValidationFailure()
		{
			// When the base has already moved focus to one of its fields, the new fields are not
			// checked.
			if (base.OnHandleValidationFailure())
				return true;
			if (!string.IsNullOrEmpty(ViewModel.CellNumberError))
				return CellNumber.RequestFocus();
			if (!string.IsNullOrEmpty(ViewModel.ZipCodeError))
				return ZipCode.RequestFocus();
			return false;
		}

		/// <summary>
		/// Both fields are looked up again on every access instead of being cached.
		/// </summary>
		private EditText CellNumber { get { return FindViewById<EditText>(Resource.Id.cell_number); } }

		private EditText ZipCode { get { return FindViewById<EditText>(Resource.Id.zip_code); } }
	}
}
