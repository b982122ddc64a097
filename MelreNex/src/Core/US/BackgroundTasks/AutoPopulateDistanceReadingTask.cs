/*
 * Looks up a vehicle record for one vehicle id on a background thread and reports the outcome
 * through the messenger. The constructor resolves its services from the Mvx container, so they
 * must be registered before the task is built. Execute then runs GetDistanceReading off the
 * caller's thread. Every path publishes exactly one AutoPopulateDistanceReadingTaskCompleteMessage
 * carrying this task. Its Result is set only on success, so an unset Result means no reading.
 */
using MelreNex.Core.US.Http.Responses;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Utils;
using MelreNex.US.Association;
using MelreNex.US.Http;
using MelreNex.US.Vehicle;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.BackgroundTasks
{
    public class AutoPopulateDistanceReadingTask
    {
        private readonly long? _vehicleId;
        private readonly IMvxMessenger _mvxMessenger;
        private readonly IWebServiceManager _webServiceManager;
        private readonly IAssociationManager _associationManager;
        private readonly IVehicleManager _vehicleManager;

        public AutoPopulateDistanceReadingTask(long? vehicleId)
        {
            _vehicleId = vehicleId;
            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();
            _webServiceManager = Mvx.Resolve<IWebServiceManager>();
            _associationManager = Mvx.Resolve<IAssociationManager>();
            _vehicleManager = Mvx.Resolve<IVehicleManager>();
        }

        public void Execute()
        {
            BackgroundTask.Run(GetDistanceReading);
        }

        private void GetDistanceReading()
        {
            // The message is created up front so that each early return publishes it with Result
            // left unset.
            var message = new AutoPopulateDistanceReadingTaskCompleteMessage(this);

            var activeAssociation = _associationManager.GetActiveAssociation();

            if (activeAssociation == null)
            {
                _mvxMessenger.Publish(message);
                return;
            }

            if (!DeviceManager.IsOnline)
            {
                _mvxMessenger.Publish(message);
                return;
            }

            // A null or empty OrganisationId, or a missing vehicle id, also ends the task without
            // sending a query.
            if (string.IsNullOrEmpty(activeAssociation.OrganisationId) || !_vehicleId.HasValue)
            {
                _mvxMessenger.Publish(message);
                return;
            }

            var google = _vehicleManager.GenerateVehicleQueryString(activeAssociation, _vehicleId);

            var result = _webServiceManager.GetVehicles(google, 5000);

            // Success needs an OK status and a non-empty data set. Only the first vehicle is used:
            // with three results, only DataSet[0] is published.
            if (result.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.OK
                && result.DataSet != null
                && result.DataSet.Count > 0)
            {
                message.Result = result.DataSet[0];
                _mvxMessenger.Publish(message);
            }
            else
            {
                _mvxMessenger.Publish(message);
            }
        }
    }
}
