/*
 * Builds a snapshot whose attributes are a JSON string holding a new id, the snapshot type and the
 * current driver's depot id. Each timeline entry becomes a LogbookSegment carrying its local
 * notes. The snapshot record is stored with a snapshot entry and those segments, a certified entry
 * is saved at the current UTC time, and the snapshot's activities are listed. A demo driver gets a
 * dialog and nothing is synced; for other drivers the sync's confirmation dialog appears only when
 * the result is Success, and any other result shows nothing here.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.US.DemoDriver;
using MelreNex.US.Dialogs;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.Logbook;
using MelreNex.US.ResourceLookup;
using MelreNex.US.Time;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace MelreNex.Android.US.Activities
{
    /// <summary>
    /// Takes a snapshot of the logbook's period as its timelines show it, certifies it at now, and
    /// shows what the snapshot holds. The snapshot goes to the depot through the web service
    /// manager; a demo driver's copy stays on the device.
    /// </summary>
    [Activity(Label = "Logbook snapshot")]
    public class LogbookSnapshotScreenActivity : AbstractActivity
    {
        protected override int LayoutResource { get { return Resource.Layout.LogbookSnapshot; } }

        /// <summary>
        /// async void: OnCreate returns to Android at the first await, so the screen is already
        /// shown while the dialog or the sync is pending.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            FindViewById<Button>(Resource.Id.LogbookSnapshotCloseButton).Click += (s, e) => Finish();

            var entryManager = Mvx.Resolve<ILogbookEntryManager>();
            var snapshotManager = Mvx.Resolve<ILogbookSnapshotManager>();
            var noteManager = Mvx.Resolve<ILogbookNoteManager>();
            // The "N" format gives 32 hex digits with no hyphens. The same id goes into the
            // attributes, the model, both entries and the on-screen text.
            var identifier = Guid.NewGuid().ToString("N");
            var attributes = new JObject
            {
                [LogbookSnapshotManager.ATTR_KEY_SNAPSHOT_ID] = identifier,
                [LogbookSnapshotManager.ATTR_KEY_SNAPSHOT_TYPE] = LogbookSnapshotManager.ATTR_SNAPSHOT_TYPE,
                [LogbookSnapshotManager.ATTR_KEY_DRIVER_ID] = Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId
            }.ToString(Newtonsoft.Json.Formatting.None);
            // Each segment is built from a timeline entry, and its notes come from the note
            // manager's local notes for that entry's ID.
            var segments = Mvx.Resolve<ITimelineManager>().TimelineEntryList
                .Select(s => new LogbookSegment(s) { AssociatedNotes = noteManager.GetAllLocalLogbookNotesByEntryId(s.ID).ToList() })
                .ToList();

            var snapshot = snapshotManager.PersistSnapshotRecord(new LogbookSnapshotModel { Identifier = identifier }, entryManager.CreateLogbookSnapshotEntry(identifier, null, attributes), segments);
            // The certified entry is saved only after the snapshot has been stored, and it refers
            // to the snapshot by the same identifier.
            entryManager.SaveLogbookEntry(entryManager.CreateLogbookCertifiedEntry(Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc, identifier));
            // Activities are looked up by the stored record's ID, not by the identifier string.
            var activities = snapshotManager.GetAllLogbookSnapshotActivitiesBySnapshotId(snapshot.ID).ToList();

            FindViewById<TextView>(Resource.Id.LogbookSnapshotIdText).Text = identifier;
            FindViewById<MvxListView>(Resource.Id.LogbookSnapshotSummaryList).ItemsSource = activities;

            var strings = Mvx.Resolve<IStringResources>();
            // A demo driver returns here, so the snapshot is never sent.
            if (Mvx.Resolve<IDemoDriverManager>().IsDemoDriver)
            {
                await Mvx.Resolve<IDialogService>().ShowOkDialogAsync(strings.DemoDriverSnapshotDialogTitle, strings.DemoDriverSnapshotDialogMessage);
                return;
            }

            var result = await Mvx.Resolve<IWebServiceManager>().SyncLogbookSnapshotAsync(snapshot, activities);
            if (result.WebServiceResultStatus == WebServiceResultStatus.Success)
            {
                await Mvx.Resolve<IDialogService>().ShowOkDialogAsync(strings.SnapshotDialogTitle, strings.SnapshotDialogMessage);
            }
        }
    }
}
