/*
 * Fills an inspection item list adapter without blocking the UI. The adapter loads its items on a
 * background thread, and the loaded list is handed back to the same adapter on the UI thread.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using MelreNex.Android.US.Adapters;
using MelreNex.Core.US.Models;
using MelreNex.US.Logging;
using MvvmCross.Platform;
using System.Collections.Generic;

namespace MelreNex.Android.US.ViewControllers
{
    public class InspectionItemListViewInitTask : AsyncTask
    {
        private InspectionItemListAdapter _listAdapter;

        public InspectionItemListViewInitTask(InspectionItemListAdapter adapter)
        {
            _listAdapter = adapter;
        }

        /// <summary>
        /// The list is wrapped because AsyncTask hands results to OnPostExecute as a Java object.
        /// </summary>
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            var inspectionItems = _listAdapter.LoadItems();

            return new AsyncTaskResponse<List<InspectionItem>>(inspectionItems);
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            // OnPostExecute runs on the UI thread, so the adapter receives its items where it can
            // update its views.
            _listAdapter.SetItems(((AsyncTaskResponse<List<InspectionItem>>)param).Data);
        }
    }
}
