using MelreNex.US.MVVM;

namespace MelreNex.Core.US.ViewModels
{
    /// <summary>
    /// The vehicle inspection home; its screen reads the last inspection and starts new ones.
    /// </summary>
    public class InspectionViewModel : BaseViewModel
    {
    }
}
