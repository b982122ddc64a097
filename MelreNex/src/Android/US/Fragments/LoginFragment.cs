using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Core.US.Http;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.US.Association;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MvvmCross.Platform;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Fragments
{
	/// <summary>
	/// The driver login form: the driver's name, from the organisation's drivers on the server,
	/// and the driver's 4-digit PIN, checked against the driver's record on the server.
	/// </summary>
	public class LoginFragment : BaseFragment
	{
		private List<DriverLoginItemModel> _drivers = new List<DriverLoginItemModel>();
		private AutoCompleteTextView _driverName;
		private EditText[] _pin;
		private TextView _error;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			var view = inflater.Inflate(Resource.Layout.LoginScreen, container, false);

			_driverName = view.FindViewById<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete);
			_pin = new[] { Resource.Id.LoginPin1Text, Resource.Id.LoginPin2Text, Resource.Id.LoginPin3Text, Resource.Id.LoginPin4Text }
				.Select(id => view.FindViewById<EditText>(id)).ToArray();
			_error = view.FindViewById<TextView>(Resource.Id.ElogLoginErrorMessageText);
			view.FindViewById<Button>(Resource.Id.LoginClearDriverButton).Click += (s, e) => _driverName.Text = string.Empty;
			view.FindViewById<Button>(Resource.Id.button_login).Click += (s, e) => Login();

			LoadDrivers();
			return view;
		}

		/// <summary>
		/// Lists the names of the organisation's drivers, as the server gives them.
		/// </summary>
		private async void LoadDrivers()
		{
			var orgId = Mvx.Resolve<IAssociationManager>().GetActiveAssociation()?.OrganisationId;
			var result = await Task.Run(() => Mvx.Resolve<IWebServiceManager>().GetLogbookDriversNames("orgId=" + orgId));
			if (!result.WebServiceResult.Success)
			{
				Mvx.Resolve<IWebServiceResponseHandler>().HandleWebServiceResponse(null, result.WebServiceResult, false);
				_error.Text = GetString(Resource.String.LoginErrorMessage);
				return;
			}

			_drivers = result.Data ?? _drivers;
			_driverName.Adapter = new ArrayAdapter<string>(Activity, global::Android.Resource.Layout.SimpleDropDownItem1Line, _drivers.Select(FullName).ToList());
		}

		/// <summary>
		/// The name must be one of the drivers and the PIN the driver's; then the driver is stored
		/// on the device and logged in.
		/// </summary>
		private async void Login()
		{
			var driver = _drivers.FirstOrDefault(d => string.Equals(FullName(d), _driverName.Text?.Trim(), System.StringComparison.OrdinalIgnoreCase));
			if (driver == null)
			{
				_error.Text = GetString(Resource.String.InvalidDriverName);
				return;
			}

			var pin = string.Concat(_pin.Select(p => p.Text));
			var result = await Mvx.Resolve<IWebServiceManager>().GetLogbookDriverAsync(driver.DepotId);
			if (!result.WebServiceResult.Success || result.Data?.Driver == null)
			{
				Mvx.Resolve<IWebServiceResponseHandler>().HandleWebServiceResponse(null, result.WebServiceResult, false);
				_error.Text = GetString(Resource.String.LoginErrorMessage);
				return;
			}

			if (pin.Length != 4 || string.IsNullOrEmpty(result.Data.Driver.Pin) || !BCrypt.Net.BCrypt.Verify(pin, result.Data.Driver.Pin))
			{
				_error.Text = GetString(Resource.String.InvalidSecurityPIN);
				foreach (var digit in _pin)
				{
					digit.Text = string.Empty;
				}
				return;
			}

			_error.Text = string.Empty;
			Mvx.Resolve<IDriverManager>().SaveAndClearDriverPin(result.Data.Driver);
			new LoginTask(Activity, driver.DepotId).Execute();
		}

		private static string FullName(DriverLoginItemModel driver)
		{
			return driver.FirstName + " " + driver.LastName;
		}

		/// <summary>
		/// Opens the driver's session and makes the driver the current one; the screen then closes
		/// with Ok. When the driver is logged in on another device, the driver may log in here
		/// instead, which ends the session there.
		/// </summary>
		public class LoginTask : AsyncTask
		{
			private readonly Activity _activity;
			private readonly long _driverId;
			private readonly bool _forceLogin;
			private WebServiceResultDataModel<DriverLoginResponse> _result;

			public LoginTask(Activity activity, long driverId, bool forceLogin = false)
			{
				_activity = activity;
				_driverId = driverId;
				_forceLogin = forceLogin;
			}

			protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
			{
				_result = Mvx.Resolve<IDriverManager>().DriverLoginAsync(_driverId, _forceLogin).GetAwaiter().GetResult();
				if (Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId == _driverId)
				{
					Mvx.Resolve<ILogbookManager>().PostLoginSetup().GetAwaiter().GetResult();
				}
				return null;
			}

			protected override void OnPostExecute(Java.Lang.Object result)
			{
				base.OnPostExecute(result);

				var driverManager = Mvx.Resolve<IDriverManager>();
				if (driverManager.CurrentDriver != null && driverManager.CurrentDriver.DepotId == _driverId)
				{
					_activity.SetResult(Result.Ok);
					_activity.Finish();
					return;
				}

				if (_result.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.DriverAlreadyAssociatedWithDevice)
				{
					var driver = driverManager.GetDriverByDepotId(_driverId);
					new AlertDialog.Builder(_activity)
						.SetTitle(Resource.String.LoginErrorTitle)
						.SetMessage(string.Format(_activity.GetString(Resource.String.LoginErrorContinueLoginMessage), driver?.FirstName + " " + driver?.LastName))
						.SetPositiveButton(_activity.GetString(Resource.String.ContinueLoginText), (s, e) => new LoginTask(_activity, _driverId, true).Execute())
						.SetNegativeButton(_activity.GetString(Resource.String.Cancel), (s, e) => { })
						.Show();
					return;
				}

				Mvx.Resolve<IWebServiceResponseHandler>().HandleWebServiceResponse(null, _result.WebServiceResult, false);
				var error = _activity.FindViewById<TextView>(Resource.Id.ElogLoginErrorMessageText);
				if (error == null)
				{
					// An automatic login has no form to show the error on.
					Toast.MakeText(_activity, _activity.GetString(Resource.String.LoginErrorMessage), ToastLength.Long).Show();
					_activity.Finish();
					return;
				}
				error.Text = _activity.GetString(Resource.String.LoginErrorMessage);
			}
		}
	}
}
