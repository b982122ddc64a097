/*
 * Holds the status labels, markers and violation markers that a timeline view binds to, copying
 * them from the timeline manager each time a timeline-updated message arrives. The constructor
 * flag decides whether to subscribe at all, and Destroy disposes the token to stop updates. Every
 * setter goes through SetProperty, so bindings are notified only when a different value is
 * assigned.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Plugins.Messenger;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.US.Driver;
using MelreNex.Core.US.Models;
using MelreNex.US.Logging;
using MelreNex.US.Settings;
using MvvmCross.Core.ViewModels;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.ViewModels
{
    public class TimelineViewModel  : MvxViewModel
    {
        private readonly ITimelineManager  _timelineManager;
        private readonly ILogger           _logger;
        private MvxSubscriptionToken       _timelineHaveBeenUpdatedMessageToken;
        private string[]                   _statusList;  
        private IList<LogbookMarkerModel>  _markersList;
        private IList<LogbookMarkerModel>  _overlayMarkersList;
        private IList<LogbookSegment>      _violationMarkersList;

        public TimelineViewModel(ITimelineManager     timelineManager,
                                 ILogger              logger,
                                 IMvxMessenger        messenger,
                                 bool                 subscribeToTimelineUpdates = true)
        {
            _logger = logger;
            _timelineManager  = timelineManager;
            // When the flag is false the token stays null, and the properties change only through
            // their setters; Destroy's null-conditional call handles that case.
            if (subscribeToTimelineUpdates)
                _timelineHaveBeenUpdatedMessageToken = messenger.SubscribeOnThreadPoolThread<TimelineHaveBeenUpdatedMessage>(OnTimelineUpdated);
        }

        public string[] StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                SetProperty(ref _statusList, value);
            }
        }

        public  IList<LogbookMarkerModel>MarkersList
        {
            get
            {
                return _markersList;
            }
            set
            {
                SetProperty(ref _markersList,value);
            }
        }

        public IList<LogbookMarkerModel> OverlayMarkersList
        {
            get
            {
                return _overlayMarkersList;
            }
            set
            {
                SetProperty(ref _overlayMarkersList,value);
            }
        }

        public IList<LogbookSegment> ViolationMarkersList
        {
            get
            {
                return _violationMarkersList;
            }
            set
            {
                SetProperty(ref _violationMarkersList,value);
            }
        }
      
        /// <summary>
        /// Runs on a thread-pool thread. OverlayMarkersList is not touched here.
        /// </summary>
        private void OnTimelineUpdated(TimelineHaveBeenUpdatedMessage msg)
        {
            _logger.LogMessage("OnTimelineUpdated Got message, OnTimelineUpdated in LogbookMainScreenViewModel");
            // StatusList and MarkersList take the manager's references directly, so if the manager
            // returns the same instances, SetProperty sees no change and raises nothing.
            StatusList = _timelineManager.StatusList;
            MarkersList = _timelineManager.MarkersList;
            // ToList makes a new list on every update, so this property always raises a change,
            // and later changes to the manager's sequence do not show through.
            ViolationMarkersList = _timelineManager.ViolationMarkersList.ToList();
        }
        
        public void Destroy()
        {
            // Disposing the token ends the subscription, so OnTimelineUpdated stops receiving
            // messages.
            _timelineHaveBeenUpdatedMessageToken?.Dispose();
        }
    }
}
