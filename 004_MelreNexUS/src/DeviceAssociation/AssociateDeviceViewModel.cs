using MelreNex.US.MVVM;

namespace MelreNex.US.DeviceAssociation
{
    /// <summary>
    /// Pairs the device with a fleet in the region chosen before.
    /// </summary>
    public class AssociateDeviceViewModel : BaseViewModel
    {
        public void Init(DetailParameters detailParameters)
        {
            CountryCode = detailParameters.CountryCode;
        }

        internal string CountryCode { get; private set; }

        public class DetailParameters
        {
            public string CountryCode { get; set; }
        }
    }
}
