/*
 * Fills a distance field with the vehicle's last recorded reading from the server, unless the user
 * types first. OnPreExecute runs on the UI thread: it styles the field, starts watching for edits
 * and shows a spinner when online. DoInBackground looks up the active depot association and
 * queries vehicles by organisation and vehicle id. OnPostExecute stops the spinner and, if a
 * vehicle came back, formats its reading for the user's locale, reports it and writes it into the
 * field. AsyncTaskResponse carries the background result across to the UI thread.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MelreNex.US.Association;
using MelreNex.US.Configuration;
using MelreNex.US.Vehicle;
using MvvmCross.Platform;

using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Http;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Interfaces;

namespace MelreNex.Android.US.ViewControllers
{
    /// <summary>
    /// Holds any .NET value inside a Java object, since AsyncTask passes values between its steps
    /// only as Java.Lang.Object. A null Data is how AutoPopulateDistanceReading signals that no
    /// vehicle was found.
    /// </summary>
    public class AsyncTaskResponse<T> : Java.Lang.Object
    {
        public T Data { get; set; }

        public AsyncTaskResponse(T data)
        {
            Data = data;
        }
    }
    public class AutoPopulateDistanceReading : AsyncTask
    {
        private readonly Context context;
        private readonly EditText distanceReading;
        private long? vehicleId;
        private readonly View iconToAnimate;
        /// <summary>
        /// When true, the spinner, the lookup and the post-processing are all skipped, and only the
        /// initial styling in OnPreExecute is applied.
        /// </summary>
        private readonly bool skipDepotCheck = false;
        /// <summary>
        /// Set when the field already has text at start; it only chooses the initial text style.
        /// </summary>
        private bool _isAlreadyPopulated = false;
        /// <summary>
        /// Set by the TextChanged handler added in OnPreExecute. Once true, OnPostExecute leaves
        /// the field's text alone.
        /// </summary>
        private bool _isTextUpdated;
        private readonly OnDistanceReadingOverride overrideCallback;
        private readonly bool _imageRemainsVisible;
        private readonly OnAutoPopulateDistanceReading _autoPopulateDistanceReading;
        private readonly IAppConfigurationManager _appConfigurationManager;
        private readonly ICommonFunctions _commonFunctions;

        public AutoPopulateDistanceReading(Context context, long? vehicleId, EditText distanceReadingText, View iconToAnimate, OnDistanceReadingOverride overrideCallback, bool skipDepotCheck, bool imageRemainsVisible = false, OnAutoPopulateDistanceReading autoPopulateDistanceReading = null)
        {
            this.context = context;
            this.distanceReading = distanceReadingText;
            this.overrideCallback = overrideCallback;
            this.vehicleId = vehicleId;
            this.iconToAnimate = iconToAnimate;
            this.skipDepotCheck = skipDepotCheck;
            this._isTextUpdated = false;
            this._imageRemainsVisible = imageRemainsVisible;
            this._autoPopulateDistanceReading = autoPopulateDistanceReading;

            _appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
        }

        protected override void OnPreExecute()
        {
            if (!string.IsNullOrEmpty(distanceReading.Text))
            {
                _isAlreadyPopulated = true;
            }
            // Subscribing before the fetch means any typing during the lookup marks the text as
            // updated, so the fetched reading will not overwrite it.
            distanceReading.TextChanged += (sender, args) => { this._isTextUpdated = true; };

            if (_isAlreadyPopulated)
            {
                distanceReading.SetTextAppearance(context, Resource.Style.edit_text_dark);
            }
            else
            {
                distanceReading.SetTextAppearance(context, Resource.Style.vehicle_hint);
            }

            // Returning here also skips the spinner, in line with DoInBackground and
            // OnPostExecute, which do nothing in this mode.
            if (skipDepotCheck)
                return;

            // The spinner shows only when a lookup can happen. Offline the icon is hidden, because
            // DoInBackground will not query.
            if (DeviceManager.IsOnline)
            {
                if (iconToAnimate != null)
                {
                    iconToAnimate.Visibility = ViewStates.Visible;
                    iconToAnimate.StartAnimation(AnimationUtils.LoadAnimation(context, Resource.Animation.loading_spinner));
                }
            }
            else
            {
                if (iconToAnimate != null)
                    iconToAnimate.Visibility = ViewStates.Invisible;
            }
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            // A response with null Data is the failure value, returned on every path that does not
            // produce a vehicle.
            var failedToRetrieveResult = new AsyncTaskResponse<VehicleModel>(null);

            if (skipDepotCheck)
                return failedToRetrieveResult;

            var associatedDepot = Mvx.Resolve<IAssociationManager>().GetActiveAssociation();

            // All four conditions must hold. For example, organisation "ORG1" and vehicle id 42
            // give the query "orgId=ORG1&vehicleId=42".
            if (associatedDepot != null &&                
                DeviceManager.IsOnline &&
                !string.IsNullOrEmpty(associatedDepot.OrganisationId) &&
                vehicleId != null)
            {
                var query = $"orgId={associatedDepot.OrganisationId}";
                query += $"&vehicleId={vehicleId.Value}";

                var result = Mvx.Resolve<IWebServiceManager>().GetVehicles(query, 5000);

                // Only a successful call with at least one vehicle counts, and the first vehicle
                // in the data set is used.
                if (result.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Success && result.DataSet != null && result.DataSet.Count > 0)
                {
                    return new AsyncTaskResponse<VehicleModel>(result.DataSet[0]);
                }
            }

            return failedToRetrieveResult;
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            if (skipDepotCheck)
                return;            

            // The animation is always cleared; the icon stays visible only when the caller asked
            // for that.
            if (iconToAnimate != null)
            {
                iconToAnimate.ClearAnimation();
                if (!this._imageRemainsVisible)
                    iconToAnimate.Visibility = ViewStates.Invisible;
            }

            if (distanceReading != null)
            {
                // The field takes the dark style whatever the result, replacing any hint style set
                // in OnPreExecute.
                distanceReading.SetTextAppearance(context, Resource.Style.edit_text_dark);
            }

            var asyncTaskResponse = param as AsyncTaskResponse<VehicleModel>;
            if (asyncTaskResponse.Data != null)
            {
                // The stored reading is converted by LocalisedDistance for display in the user's
                // locale, then formatted as an odometer string.
                var odoInUserLocale = LocalisedDistance.ConvertKmForDisplayToUserLocale(asyncTaskResponse.Data.LastOdoReading, 2);                              
                string currentOdometerReading = _commonFunctions.FormatOdometer(odoInUserLocale);
                // The callback receives the fetched reading even when the field is not
                // overwritten.
                _autoPopulateDistanceReading?.Invoke(currentOdometerReading);

                // Setting Text also fires the first TextChanged handler, but only after this check
                // has passed. The override handler is attached after the assignment, so it reports
                // only later edits, passing the fetched reading and the new text.
                if (!_isTextUpdated)
                {
                    distanceReading.Text = currentOdometerReading;
                    distanceReading.TextChanged += (sender, e) =>
                    {
                        overrideCallback?.Invoke(currentOdometerReading, string.Join("", e.Text));
                    };
                }
            }

        }
    }
}
