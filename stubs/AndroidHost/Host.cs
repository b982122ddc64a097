// Stand-in for the phone that runs the app. It does what Android does for an installed app and
// nothing more: it points the device stand-in at the app's assembly and its Resources folder,
// creates the app's [Application] class, launches the activity marked MainLauncher and runs the
// main-thread queue. Then it takes a person's actions, one command a line:
//   screen                 the current activity, its fragments, its views (id, class, text,
//                          web page, visibility, focus) and the dialogs showing
//   tap ID [ROW]           taps a view by its id name, or a row of a list or of an edit text's
//                          suggestions, or a check box preference by its key; on a dialog:
//                          tap positive|negative|neutral, or tap item ROW
//   type ID TEXT           types the text into a view (a time picker takes HH:MM)
//   back                   the Back key
//   menu ID                picks an item of the action bar's menu
//   push KEY=VALUE ...     a push message for the app's listener service
//   gps LAT LON            a location fix
//   wait SECONDS           runs the main queue that long
//   quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Platform;
using Activity = Android.App.Activity;

namespace AndroidHost
{
    public class Host
    {
        private static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(400);
        private readonly TextWriter _output;

        /// <summary>
        /// The data folder is the app's own (settings, database, logs); the server address, when
        /// given, replaces the fleet server's address that the app names.
        /// </summary>
        public Host(string dataFolder, string serverUrl, TextWriter output)
        {
            _output = output;
            Directory.CreateDirectory(dataFolder);
            AppContext.SetData("MelreNex.DataFolder", Path.GetFullPath(dataFolder));
            AppContext.SetData("MelreNex.ServerUrl", serverUrl);
        }

        /// <summary>Starts the app as the phone does when the driver opens it.</summary>
        public void Start()
        {
            var app = Assembly.Load("MelreNex.Android.US");
            var types = app.GetTypes();
            AndroidDevice.Reset();
            MvxAndroidSetupSingleton.Reset();
            MvvmCross.Platform.IoC.MvxSimpleIoCContainer.Initialize();
            AndroidDevice.Output = _output;
            AndroidDevice.Configure(types.Single(t => t.Name == "Resource" && !t.IsNested), Path.Combine(AppContext.BaseDirectory, "Resources"));
            AndroidDevice.AttachMainThread();
            var application = (Application)Activator.CreateInstance(types.Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null), IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            application.OnCreate();
            AndroidDevice.Launch(types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
            AndroidDevice.RunFor(Settle);
        }

        /// <summary>Carries out one command; false once the driver quits.</summary>
        public bool Execute(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            try
            {
                switch (words[0])
                {
                    case "quit":
                        return false;
                    case "screen":
                        Screen();
                        return true;
                    case "tap":
                        Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : (int?)null);
                        break;
                    case "type" when View<View>(words[1]) is TimePicker picker:
                        var time = TimeSpan.Parse(words[2]);
                        AndroidDevice.Post(() => { picker.Hour = time.Hours; picker.Minute = time.Minutes; });
                        break;
                    case "type":
                        var field = View<TextView>(words[1]);
                        field.Text = string.Join(" ", words.Skip(2));
                        // Typing clears the field's error, as it does on Android.
                        field.Error = null;
                        break;
                    case "back":
                        AndroidDevice.Back();
                        break;
                    case "menu":
                        AndroidDevice.Post(() => AndroidDevice.CurrentActivity.PerformOptionsItem(IdOf(words[1])));
                        break;
                    case "push":
                        AndroidDevice.DeliverPush("host", words.Skip(1).Select(w => w.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : string.Empty));
                        break;
                    case "gps":
                        AndroidDevice.ReportLocation(double.Parse(words[1]), double.Parse(words[2]));
                        break;
                    case "wait":
                        AndroidDevice.RunFor(TimeSpan.FromSeconds(double.Parse(words[1])));
                        return true;
                    default:
                        _output.WriteLine($"unknown command '{words[0]}'");
                        return true;
                }
            }
            catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException || e is KeyNotFoundException)
            {
                _output.WriteLine("error: " + e.Message);
            }
            AndroidDevice.RunFor(Settle);
            return true;
        }

        /// <summary>The views of the current activity, found by id name.</summary>
        public T View<T>(string idName) where T : View
        {
            var activity = AndroidDevice.CurrentActivity ?? throw new InvalidOperationException("no activity is open");
            return activity.FindViewById(IdOf(idName)) as T ?? throw new InvalidOperationException($"no {typeof(T).Name} '{idName}' on {activity.GetType().Name}");
        }

        private static int IdOf(string idName)
        {
            var id = ResourceTable.Id("id", idName);
            return id != -1 ? id : throw new InvalidOperationException($"no id '{idName}'");
        }

        private void Tap(string target, int? row)
        {
            var dialog = Dialog.Showing.OfType<AlertDialog>().LastOrDefault();
            if (dialog != null && target == "item")
            {
                AndroidDevice.Post(() => dialog.PickItem(row ?? 0));
                return;
            }
            if (dialog != null && Enum.TryParse<DialogButtonType>(target, true, out var which))
            {
                var button = dialog.GetButton((int)which) ?? throw new InvalidOperationException($"the dialog has no {target} button");
                AndroidDevice.Post(() => button.PerformClick());
                return;
            }
            var preference = Preferences(AndroidDevice.CurrentActivity).FirstOrDefault(p => LayoutInflater.Attribute(p, "key") == target);
            if (preference != null)
            {
                var activity = AndroidDevice.CurrentActivity;
                Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(activity).Edit().PutBoolean(target, !Checked(activity, preference)).Apply();
                return;
            }
            var view = View<View>(target);
            if (row.HasValue && view is AutoCompleteTextView autoComplete)
            {
                AndroidDevice.Post(() => autoComplete.PerformCompletion(row.Value));
                return;
            }
            if (row.HasValue)
            {
                var list = view as AdapterView ?? throw new InvalidOperationException($"'{target}' is not a list");
                AndroidDevice.Post(() => list.PerformItemClick(list.GetChildAt(row.Value), row.Value, row.Value));
            }
            else
            {
                AndroidDevice.Post(() => view.PerformClick());
            }
        }

        private void Screen()
        {
            var activity = AndroidDevice.CurrentActivity;
            _output.WriteLine("activity " + (activity?.GetType().Name ?? "(none)") + (string.IsNullOrEmpty(activity?.Title) ? string.Empty : $" \"{activity.Title}\""));
            if (activity is FragmentActivity fragmentActivity)
                foreach (var fragment in fragmentActivity.SupportFragmentManager.Fragments)
                    _output.WriteLine("  fragment " + fragment.GetType().Name);
            if (activity?.FragmentManager.Current != null)
                _output.WriteLine("  fragment " + activity.FragmentManager.Current.GetType().Name);
            if (activity != null)
                foreach (var view in activity.Window.DecorView.Descendants().Where(v => v.Visibility != ViewStates.Gone || v.Id != -1))
                    Describe(view);
            foreach (var preference in Preferences(activity))
                _output.WriteLine($"  preference {LayoutInflater.Attribute(preference, "key")} \"{ResourceTable.Resolve(LayoutInflater.Attribute(preference, "title"))}\" {(Checked(activity, preference) ? "[x]" : "[ ]")}");
            foreach (var dialog in Dialog.Showing)
                _output.WriteLine("  dialog " + dialog.Description);
        }

        /// <summary>An app's asset page is found in its Assets folder; other pages are taken as found.</summary>
        private static bool PageFound(string url)
        {
            const string assets = "file:///android_asset/";
            return !url.StartsWith(assets) || File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", url.Substring(assets.Length)));
        }

        /// <summary>The check box preferences of the preference screen that the activity shows.</summary>
        private static IEnumerable<System.Xml.Linq.XElement> Preferences(Activity activity)
            => activity?.FragmentManager.Current is Android.Preferences.PreferenceFragment screen
                ? ResourceTable.Load("xml", screen.PreferencesResource).Descendants().Where(e => e.Name.LocalName == "CheckBoxPreference")
                : Enumerable.Empty<System.Xml.Linq.XElement>();

        private static bool Checked(Activity activity, System.Xml.Linq.XElement preference)
            => Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(activity)
                .GetBoolean(LayoutInflater.Attribute(preference, "key"), LayoutInflater.Attribute(preference, "defaultValue") == "true");

        private void Describe(View view)
        {
            var id = view.Id == -1 ? null : ResourceTable.NameOrNull("id", view.Id);
            var text = view switch
            {
                CompoundButton check => $"\"{check.Text}\" {(check.Checked ? "[x]" : "[ ]")}",
                DatePicker date => $"{date.Year:0000}-{date.Month + 1:00}-{date.DayOfMonth:00}",
                TimePicker time => $"{time.Hour:00}:{time.Minute:00}",
                TextView textView => $"\"{textView.Text}\"" + (string.IsNullOrEmpty(textView.Error) ? string.Empty : $" error \"{textView.Error}\"") + (string.IsNullOrEmpty(textView.Hint) || !string.IsNullOrEmpty(textView.Text) ? string.Empty : $" hint \"{textView.Hint}\""),
                TextInputLayout layout when !string.IsNullOrEmpty(layout.Error) => $"error \"{layout.Error}\"",
                Android.Webkit.WebView web when web.Url != null => $"page \"{web.Url}\"" + (PageFound(web.Url) ? string.Empty : " not found"),
                _ => null
            };
            if (view is AutoCompleteTextView { Adapter: { Count: > 0 } suggestions })
                text += " suggests " + string.Join(", ", Enumerable.Range(0, suggestions.Count).Select(i => $"\"{(suggestions.GetView(i, null, null) as TextView)?.Text}\""));
            if (id == null && text == null)
                return;
            var state = (view.Visibility == ViewStates.Visible ? string.Empty : " (" + view.Visibility.ToString().ToLowerInvariant() + ")") + (view.IsFocused ? " (focused)" : string.Empty);
            _output.WriteLine($"  {id ?? "-"} {view.GetType().Name} {text}{state}".TrimEnd());
        }
    }
}
