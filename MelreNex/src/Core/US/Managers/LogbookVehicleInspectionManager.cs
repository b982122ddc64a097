using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.US.BaseModels;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The vehicle inspections stored on the device; a new one is stored, then sent to the fleet's
    /// server while the device is online.
    /// </summary>
    public class LogbookVehicleInspectionManager : ILogbookVehicleInspectionManager
    {
        private readonly IDatabaseManager _databaseManager;
        private readonly ILogger _logger;

        public LogbookVehicleInspectionManager(IDatabaseManager databaseManager, ILogger logger)
        {
            _databaseManager = databaseManager;
            _logger = logger;
        }

        public InspectionDetails GetLastInspectionDetails()
        {
            return _databaseManager.GetAllItems<InspectionDetails>().OrderByDescending(i => i.CreatedTimeStamp).FirstOrDefault();
        }

        public IList<InspectionItem> GetAllLocalInspectionItems(string inspectionId)
        {
            return _databaseManager.GetAllItems<InspectionItem>().Where(i => i.InspectionDetailsId == inspectionId).ToList();
        }

        /// <summary>
        /// Stores the inspection and its items under the inspection's id, then sends them; the
        /// inspection is marked Received once the server has them, else it stays New with one more
        /// attempt counted.
        /// </summary>
        public void SaveInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems)
        {
            inspection.Id = inspection.Id ?? Guid.NewGuid().ToString();
            inspectionItems.ForEach(i =>
            {
                i.Id = i.Id ?? Guid.NewGuid().ToString();
                i.InspectionDetailsId = inspection.Id;
            });
            _databaseManager.SaveItems(new BaseUuidModel[] { inspection }.Concat(inspectionItems));

            var webServiceManager = Mvx.Resolve<IWebServiceManager>();
            if (!webServiceManager.IsOnline)
                return;

            inspection.Status = InspectionSendingStatus.Sending_New;
            var result = webServiceManager.SyncInspectionData(inspection, inspectionItems);
            inspection.Status = result.Success ? InspectionSendingStatus.Received : InspectionSendingStatus.New;
            inspection.AttemptsAtUpdatingServer += result.Success ? 0 : 1;
            _databaseManager.SaveItem(inspection);
            _logger.LogMessage($"Inspection {inspection.Id} sent: {result.WebServiceResultStatus}", LogLevel.Info, nameof(LogbookVehicleInspectionManager));
        }
    }
}
