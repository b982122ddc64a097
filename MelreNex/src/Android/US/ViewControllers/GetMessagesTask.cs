/*
 * Runs a pull-to-refresh for the messaging screen by asking the app's message service to fetch
 * unreceived messages, then ends the refresh indicator on the UI thread.
 */
using Android.OS;
using MelreNex.Android.US.Fragments;
using MelreNex.Android.US.Services;

namespace MelreNex.Android.US.ViewControllers
{
    public class GetMessagesTask : AsyncTask
    {
        private readonly MessagingMainScreenFragment context;
        public GetMessagesTask(MessagingMainScreenFragment context)
        {
            this.context = context;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();

        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] param)
        {
            var intent = new global::Android.Content.Intent("GARROTODriver.GetUnreceivedMessages");
            intent.SetPackage(context.Activity.PackageName);
            intent.PutExtra("GARROTODriver.ResetBackoff", true);
            // StartService returns without waiting for the service to do its work, so
            // PullRefreshFinished runs before the messages arrive.
            context.Activity.StartService(intent);

            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object param)
        {
            context.PullRefreshFinished();
        }
    }
}
