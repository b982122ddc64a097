/*
 * Changes the logbook's current vehicle off the UI thread for ChangeVehicleScreenActivity. The
 * save button is disabled before the work starts and re-enabled when it ends, so the change cannot
 * be submitted twice at once. The background step blocks on the logbook manager's asynchronous
 * change and reports success as a wrapped bool. On success the activity finishes with Ok and
 * returns the start-drive flag and location; on failure it shows a toast and stays open.
 */
using Android.OS;
using Android.Widget;
using System;
using System.Threading.Tasks;
using MelreNex.Android.US.Activities;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Location;
using MelreNex.US.Vehicle;
using Android.Content;
using MelreNex.US.Logging;
using MelreNex.Core.US.Utils;

using MvvmCross.Platform;

namespace MelreNex.Android.US.ViewControllers
{
    public class ChangeVehicleTask : AsyncTask
    {
        private readonly ChangeVehicleScreenActivity _context;
        private readonly VehicleModel _newVehicle;
        private readonly VehicleModel _oldVehicle;
        private readonly Button _saveButton;
        private readonly ILocation _location;
        private readonly ILogger _logger;

        public ChangeVehicleTask(ChangeVehicleScreenActivity context, Button saveButton, VehicleModel oldVehicle, VehicleModel newVehicle, ILocation location)
        {
            _logger = Mvx.Resolve<ILogger>();
            _context = context;
            _newVehicle = newVehicle;
            _oldVehicle = oldVehicle;
            _saveButton = saveButton;
            _location = location;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _saveButton.Enabled = false;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            try
            {
                // Result blocks this background thread until the change completes, and an
                // exception thrown inside surfaces here and lands in the catch.
                var result = Task.Run(async () =>
                {
                    await Mvx.Resolve<ILogbookManager>().ChangeVehicleAsync(_oldVehicle, _newVehicle, _location);
                    return 0;  //required to call the extension method on task so that awaited call doesn't loose context and crash with index outside the bounds error
                }).Result;

                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ee)
            {
                _logger.LogMessage($"Error while executing ChangeVehicleTask: {ee.Message}", LogLevel.Fatal, "ChangeVehicleTask");
                // Failures are logged as fatal and turned into false instead of propagating out of
                // the task.
                return new AsyncTaskResponse<bool>(false);
            }
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {

            var result = (AsyncTaskResponse<bool>)param;
            _saveButton.Enabled = true;

            if (result.Data)
            {
                // The calling screen reads "start_drive" and the location, serialised as JSON,
                // from this result intent.
                var resultIntent = new Intent();
                resultIntent.PutExtra("start_drive", _context.StartDrive);
                resultIntent.PutExtra("location", JsonHelper.LocationToJson(_location));
                _context.SetResult(global::Android.App.Result.Ok, resultIntent);
                _context.Finish();
            }
            else
            {
                Toast.MakeText(_context, "Failed to add update vehicle.", ToastLength.Long).Show();
            }

        }
    }
}
