using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Association;
using MelreNex.US.MVVM;
using MelreNex.US.Vehicle;
using MvvmCross.Platform;

namespace MelreNex.Core.US.ViewModels
{
    /// <summary>
    /// The vehicle inspection home; its screen reads the last inspection and starts new ones.
    /// </summary>
    public class InspectionViewModel : BaseViewModel
    {
        private readonly IAssociationManager _associationManager;
        private readonly IVehicleManager _vehicleManager;

        public InspectionViewModel(IAssociationManager associationManager, IVehicleManager vehicleManager)
        {
            _associationManager = associationManager;
            _vehicleManager = vehicleManager;
        }

        /// <summary>
        /// On a paired device, stores the fleet's vehicles, whose regos the screen offers. The call
        /// waits off the main thread, so a start under a synchronization context returns.
        /// </summary>
        public override void Start()
        {
            base.Start();

            var association = _associationManager.GetActiveAssociation();
            if (association == null)
                return;

            var result = Task.Run(() => Mvx.Resolve<IWebServiceManager>().GetVehicles(_vehicleManager.GenerateVehicleQueryString(association))).Result;
            if (result.WebServiceResult.Success && result.DataSet != null)
                _vehicleManager.SaveVehicles(result.DataSet);
        }
    }
}
