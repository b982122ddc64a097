using System;
using MelreNex.Android.US.Activities;
using MvvmCross.Platform;
using Android.App;
using Android.App.Assist;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Services.Dreams;
using Android.Views;
using Android.Widget;

namespace MelreNex.Android.US
{
    /// <summary>
    /// Holds the four transition resource ids for an activity. A value of zero is an ordinary int
    /// default, so an unset property carries no transition id.
    /// </summary>
    public class ActivityTransitionAttribute : Attribute
    {
        /// <summary>
        /// Transition that will be played when starting new Activity
        /// </summary>
        public int ShowActivityEnterTransition { get; set; }

        /// <summary>
        /// Transition that will be played when starting new Activity
        /// </summary>
        public int ShowActivityExitTransition { get; set; }
        /// <summary>
        /// Transition that will be played when finishing Activity (StartActivityForResult workflow)
        /// </summary>
        public int FinishActivityEnterTransition { get; set; }
        /// <summary>
        /// Transition that will be played when finishing Activity (StartActivityForResult workflow)
        /// </summary>
        public int FinishActivityExitTransition { get; set; }
    }
}
