using System.Collections.Generic;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// The vehicle inspections done on this device and their checked items.
    /// </summary>
    public interface ILogbookVehicleInspectionManager
    {
        InspectionDetails GetLastInspectionDetails();

        IList<InspectionItem> GetAllLocalInspectionItems(string inspectionId);

        void SaveInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems);
    }
}
