/*
 * Saves a vehicle inspection and its checklist items in the background, then announces it and
 * closes the checklist screen. The save runs before the OnInspectionCreated message is published,
 * so subscribers see the stored data.
 */
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Driver;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;

namespace MelreNex.Android.US.ViewControllers
{
    using global::Android.Content;
    using global::Android.OS;

    public class SaveInspectionDataTask : AsyncTask
    {
        private readonly InspectionDetails _inspection;
        private readonly List<InspectionItem> _inspectionItemList;
        private readonly Context _context;

        public SaveInspectionDataTask(Context context, InspectionDetails inspection, List<InspectionItem> inspectionItemList)
        {
            _context = context;
            _inspection = inspection;
            _inspectionItemList = inspectionItemList;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            Mvx.Resolve<ILogbookVehicleInspectionManager>().SaveInspectionData(_inspection, _inspectionItemList);

            var driverManager = Mvx.Resolve<IDriverManager>();
            // DriverId takes the current driver's DepotId, or null when there is no current
            // driver.
            Mvx.Resolve<IMvxMessenger>().Publish(new OnInspectionCreated(this) { DriverId = driverManager.CurrentDriver?.DepotId });

            return null;
        }

        /// <summary>
        /// The checklist screen closes with Ok, so the screen that started it shows the inspection.
        /// </summary>
        protected override void OnPostExecute(Java.Lang.Object param)
        {
            // A context that is not an Activity makes this cast throw.
            var activity = (global::Android.App.Activity)_context;
            activity.SetResult(global::Android.App.Result.Ok);
            activity.Finish();
        }
    }
}
