using System.Threading.Tasks;
using MelreNex.US.ResourceLookup;

namespace MelreNex.US.DemoDriver
{
    /// <summary>
    /// The demo driver's name and email; once they pass, the terms screen takes them on with the
    /// region chosen before.
    /// </summary>
    public class DemoDriverSignUpViewModel : SignUpViewModelBase
    {
        public DemoDriverSignUpViewModel(IStringResources stringResources) : base(stringResources)
        {
        }

        public void Init(DetailParameters detailParameters)
        {
            CountryCode = detailParameters.CountryCode;
        }

        internal string CountryCode { get; private set; }

        protected override Task OnProceedAsync()
        {
            ShowViewModel<DemoDriverTermsAndConditionsViewModel>(new DemoDriverTermsAndConditionsViewModel.DetailParameters
            {
                FirstName = FirstName,
                LastName = LastName,
                Email = Email,
                CountryCode = CountryCode
            });
            return Task.CompletedTask;
        }

        public class DetailParameters
        {
            public string CountryCode { get; set; }
        }
    }
}
