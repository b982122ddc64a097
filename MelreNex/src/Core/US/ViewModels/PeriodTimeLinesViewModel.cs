/*
 * Exposes period timelines and a carrier and time-zone header for a view, and refreshes the bound
 * list when messenger notifications arrive. The constructor stores its managers, keeps the
 * eight-day list hidden and subscribes to two messages. A timeline-updated message only re-raises
 * the Timelines change. An entries-certified message first forces the timeline manager to rebuild
 * and then re-raises it. Header text is pulled on demand from the association and time managers,
 * item selection navigates to the day screen, and the snapshot command publishes a tracking
 * message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Association;
using MelreNex.US.MVVM;
using MelreNex.US.Time;
using MvvmCross.Plugins.Messenger;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.ViewModels.Model;
using MelreNex.US.Segment;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;

namespace MelreNex.Core.US.ViewModels
{
    public class PeriodTimeLinesViewModel : MvxViewModel
    {
        private readonly IMvxMessenger                    _mvxMessenger;
        private readonly IAssociationManager              _associationManager;
        private readonly ITimeManager                     _timeManager;
        private readonly ITimelineManager                 _timelineManager;
        /// <summary>
        /// Tokens are held in fields because a MvvmCross messenger subscription stays alive only
        /// while its token is referenced.
        /// </summary>
        private          MvxSubscriptionToken             _entriesCertifiedMessageToken;
        private          MvxSubscriptionToken             _timelineHaveBeenUpdatedMessageToken;
        private          string                           _carrierAddress;
        private          string                           _carrierName;
        private          string                           _timeZone;
        
        /// <summary>
        /// Gates what Timelines returns; setting it raises no change notification, so bound views
        /// see the effect only when a Timelines change is next raised.
        /// </summary>
        public           bool IsEightDayViewVisible { get; set; }
        
        public IList<PeriodTimelinesListItem> Timelines 
        {
            get
            {
                // When visible, each read returns the manager's own list; otherwise each read
                // returns a new empty list.
                if (IsEightDayViewVisible)
                    return _timelineManager.Timelines;
                else   // Temporary until we make the 8-day view visible
                    return new List<PeriodTimelinesListItem>();  
            }
        }


        /// <summary>
        /// The second constructor resolves the association and timeline managers from the Mvx
        /// container and chains into this one.
        /// </summary>
        public PeriodTimeLinesViewModel(IMvxMessenger mvxMessenger,
                                        IAssociationManager associationManager,
                                        ITimeManager timerManager,
                                        ITimelineManager timelineManager)
        {
            _mvxMessenger      = mvxMessenger;
            _associationManager = associationManager;
            _timeManager        = timerManager;
            _timelineManager   = timelineManager;

            // Set before Init so Timelines is already empty if a message arrives right after
            // subscribing.
            IsEightDayViewVisible = false;

            Init();
        }

        // This is for cross-platform support
        public PeriodTimeLinesViewModel(IMvxMessenger mvxMessenger,
                                        ITimeManager  timeManager)
            : this(mvxMessenger,
                   Mvx.Resolve<IAssociationManager>(),
                   timeManager,
                   Mvx.Resolve<ITimelineManager>())
        { }

        private void Init()
        {
            // The null-coalescing keeps an existing token, so calling Init again does not
            // subscribe a second time; both handlers run on thread-pool threads.
            _timelineHaveBeenUpdatedMessageToken = _timelineHaveBeenUpdatedMessageToken ?? _mvxMessenger.SubscribeOnThreadPoolThread<TimelineHaveBeenUpdatedMessage>(OnTimelineUpdated);
            // The message content is ignored; any certification triggers a full rebuild.
            _entriesCertifiedMessageToken        = _entriesCertifiedMessageToken ?? _mvxMessenger.SubscribeOnThreadPoolThread<EntriesCertifiedMessage>(msg => UpdateDutyPeriodSegments());
        }

        public void Destroy()
        {
            _entriesCertifiedMessageToken?.Dispose();
        }
        
        #region Timeline View Methods

        /// <summary>
        /// With no active association, CarrierAddress and CarrierName keep their previous values,
        /// but TimeZone is refreshed every time.
        /// </summary>
        public void UpdateHeaderDetails()
        {
            var pairing = _associationManager.GetActiveAssociation();
            if (pairing != null)
            {
                CarrierAddress = pairing.OrganisationAddress;
                CarrierName = pairing.OrganisationName;
            }
            TimeZone = _timeManager.CurrentTimeZoneAsText;
        }

        /// <summary>
        /// Runs both from callers and from the certification subscription on a thread-pool thread,
        /// so the rebuild must finish before Timelines is re-raised.
        /// </summary>
        public void UpdateDutyPeriodSegments()
        {
            _timelineManager.ForceUpdatePeriodTimeLines();
            RaisePropertyChanged(() => Timelines);
        }

        private void OnTimelineUpdated(TimelineHaveBeenUpdatedMessage msg)
        {
            RaisePropertyChanged(() => Timelines);
        }

        public string CarrierAddress
        {
            get { return _carrierAddress; }
            set { SetProperty(ref _carrierAddress, value); }
        }

        public string CarrierName
        {
            get { return _carrierName; }
            set { SetProperty(ref _carrierName, value); }
        }

        public string TimeZone
        {
            get { return _timeZone; }
            set { SetProperty(ref _timeZone, value); }
        }

        private TrackedCommand<PeriodTimelinesListItem> _itemSelectedCommand;  

        public ICommand OpenDayCommand
        {
            get
            {
                // Created on first read and then reused, so bindings always get the same command
                // instance.
                return _itemSelectedCommand ?? (_itemSelectedCommand = new TrackedCommand<PeriodTimelinesListItem>(DoSelectItem, "OpenDayCommand"));
            }
        }

        private void DoSelectItem(PeriodTimelinesListItem item)
        {
            // The tapped list item is passed as the navigation parameter of the day screen.
            ShowViewModel<LogbookDayViewScreenViewModel>(item);
        }

        private ICommand _takeSnapshotCommand;

        public ICommand TakeSnapshotCommand
        {
            get
            {
                return _takeSnapshotCommand ?? (_takeSnapshotCommand = new TrackedCommand(TakeSnapshot, "TakeSnapshotCommand"));
            }
        }

        // This is currently only for debugging remote/automated tests
        private void TakeSnapshot()
        {
            // Publishes with this view model as sender and an empty property set.
            _mvxMessenger.Publish(new SegmentTrackMessage(this, SegmentEvent.TimelineScreenImage, new Segment.Model.Properties(), true, false, false));
        }

        #endregion
    }
}
