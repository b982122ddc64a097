// Stand-in for the Android support libraries (Android.Support.V4, V7 AppCompat, Design):
// fragment activities whose fragment manager runs transactions (add, replace, remove, back
// stack) and moves each fragment through its lifecycle with its activity, dialog fragments and
// AppCompat alert dialogs shown on the output, the local broadcast manager, and the few widgets
// (swipe-to-refresh, card, text input layout, floating action button) that the app uses.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        internal const int Detached = 0, Created = 1, Started = 2, Resumed = 3;

        private int _state;
        private bool _instanceKept;
        private FragmentManager _childFragmentManager;

        public FragmentActivity Activity { get; private set; }
        public View View { get; private set; }
        public bool HasOptionsMenu { get; set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public Bundle Arguments { get; set; }
        public bool IsAdded => Activity != null && !_instanceKept;
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => _childFragmentManager ?? (_childFragmentManager = new FragmentManager(null, this));
        /// <summary>
        /// A fragment with no activity falls back to the system resources in this stub, unlike the
        /// support library, which throws an IllegalStateException when the fragment is not
        /// attached.
        /// </summary>
        public Resources Resources => Activity?.Resources ?? Resources.System;

        public string GetString(int resId) => Resources.GetString(resId);

        public void StartActivityForResult(Intent intent, int requestCode) => AndroidDevice.StartActivity(intent, requestCode, this);

        /// <summary>
        /// Moves the fragment up or down its lifecycle to the given state. A fragment kept on the
        /// back stack loses only its view, and gets a new one when it comes back.
        /// </summary>
        internal void MoveTo(int target, FragmentActivity activity, ViewGroup container, bool keepInstance = false)
        {
            if (_state < Created && target >= Created)
            {
                if (!_instanceKept)
                {
                    Activity = activity;
                    OnAttach(activity);
                    // No saved state is ever passed in this stub, while Android hands OnCreate the
                    // fragment's saved state when its activity is recreated.
                    OnCreate(null);
                }
                _instanceKept = false;
                View = OnCreateView(LayoutInflater.From(activity), container, null);
                if (View != null && container != null)
                    container.AddView(View);
                _childFragmentManager?.PlaceViews();
                _state = Created;
            }
            if (_state < Started && target >= Started)
            {
                _state = Started;
                OnStart();
            }
            if (_state < Resumed && target >= Resumed)
            {
                _state = Resumed;
                OnResume();
            }
            _childFragmentManager?.Dispatch(Math.Min(target, Resumed));
            if (_state == Resumed && target < Resumed)
            {
                _state = Started;
                OnPause();
            }
            if (_state == Started && target < Started)
            {
                _state = Created;
                OnStop();
            }
            if (_state == Created && target < Created)
            {
                _state = Detached;
                (View?.Parent as ViewGroup)?.RemoveView(View);
                OnDestroyView();
                View = null;
                _instanceKept = keepInstance;
                if (keepInstance)
                    return;
                OnDestroy();
                OnDetach();
                Activity = null;
            }
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
    }

    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public abstract FragmentTransaction Add(Fragment fragment, string tag);
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Remove(Fragment fragment);
        public abstract FragmentTransaction AddToBackStack(string name);
        public abstract int Commit();
        public abstract int CommitAllowingStateLoss();
    }

    /// <summary>
    /// The fragments of an activity (or of a parent fragment). A transaction runs when it is
    /// committed; one added to the back stack is undone by Back.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _activity;
        private readonly Fragment _parent;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly Stack<List<(Fragment Fragment, bool Added)>> _backStack = new Stack<List<(Fragment, bool)>>();
        private int _state = Fragment.Created;
        private int _commits;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            _activity = activity;
            _parent = parent;
        }

        private FragmentActivity Activity => _activity ?? _parent.Activity;
        internal IReadOnlyList<Fragment> Fragments => _added.ToList();

        public virtual FragmentTransaction BeginTransaction() => new BackStackRecord(this);

        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0)
                return false;
            foreach (var (fragment, added) in _backStack.Pop().AsEnumerable().Reverse())
            {
                if (added)
                    Detach(fragment);
                else
                    Attach(fragment);
            }
            return true;
        }

        internal void Dispatch(int state)
        {
            _state = state;
            foreach (var fragment in _added.ToList())
                fragment.MoveTo(state, Activity, Container(fragment.Id));
        }

        private ViewGroup Container(int id)
        {
            if (id == 0 || id == -1)
                return null;
            var root = _parent != null ? _parent.View : Activity?.Window.DecorView;
            return root?.FindViewById(id) as ViewGroup;
        }

        /// <summary>
        /// Child fragments committed while their parent made its view take their place in it.
        /// </summary>
        internal void PlaceViews()
        {
            foreach (var fragment in _added.Where(f => f.View != null && f.View.Parent == null))
                Container(fragment.Id)?.AddView(fragment.View);
        }

        private void Attach(Fragment fragment)
        {
            fragment.FragmentManager = this;
            _added.Add(fragment);
            if (Activity != null)
                fragment.MoveTo(_state, Activity, Container(fragment.Id));
        }

        private void Detach(Fragment fragment, bool keepInstance = false)
        {
            _added.Remove(fragment);
            fragment.MoveTo(Fragment.Detached, Activity, null, keepInstance);
        }

        private sealed class BackStackRecord : FragmentTransaction
        {
            private readonly FragmentManager _manager;
            private readonly List<(Fragment Fragment, int Container, string Tag, bool Replace, bool Remove)> _ops = new List<(Fragment, int, string, bool, bool)>();
            private bool _addToBackStack;

            public BackStackRecord(FragmentManager manager)
            {
                _manager = manager;
            }

            private FragmentTransaction Op(Fragment fragment, int container, string tag, bool replace, bool remove)
            {
                _ops.Add((fragment, container, tag, replace, remove));
                return this;
            }

            public override FragmentTransaction Add(Fragment fragment, string tag) => Op(fragment, 0, tag, false, false);
            public override FragmentTransaction Add(int containerViewId, Fragment fragment) => Op(fragment, containerViewId, null, false, false);
            public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(fragment, containerViewId, tag, false, false);
            public override FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op(fragment, containerViewId, null, true, false);
            public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(fragment, containerViewId, tag, true, false);
            public override FragmentTransaction Remove(Fragment fragment) => Op(fragment, 0, null, false, true);

            /// <summary>
            /// The name is ignored in this stub.
            /// </summary>
            public override FragmentTransaction AddToBackStack(string name)
            {
                _addToBackStack = true;
                return this;
            }

            public override int CommitAllowingStateLoss() => Commit();

            /// <summary>
            /// The transaction runs at once in this stub; the support library schedules a committed
            /// transaction to run later on the main thread.
            /// </summary>
            public override int Commit()
            {
                var record = new List<(Fragment, bool)>();
                foreach (var op in _ops)
                {
                    if (op.Remove || op.Replace)
                    {
                        var removed = op.Remove ? new List<Fragment> { op.Fragment } : _manager._added.Where(f => f.Id == op.Container).ToList();
                        foreach (var fragment in removed.Where(_manager._added.Contains))
                        {
                            _manager.Detach(fragment, _addToBackStack);
                            record.Add((fragment, false));
                        }
                    }
                    if (!op.Remove)
                    {
                        op.Fragment.Id = op.Container;
                        op.Fragment.Tag = op.Tag ?? op.Fragment.Tag;
                        _manager.Attach(op.Fragment);
                        record.Add((op.Fragment, true));
                    }
                }
                if (_addToBackStack)
                    _manager._backStack.Push(record);
                // A running count of this manager's commits comes back here, unlike the support
                // library, which returns the back-stack entry's id, or a negative number when
                // AddToBackStack was not called.
                return ++_manager._commits;
            }
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager _fragments;

        public virtual FragmentManager SupportFragmentManager => _fragments ?? (_fragments = new FragmentManager(this, null));

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.Dispatch(Fragment.Started);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SupportFragmentManager.Dispatch(Fragment.Resumed);
        }

        protected override void OnPause()
        {
            SupportFragmentManager.Dispatch(Fragment.Started);
            base.OnPause();
        }

        protected override void OnStop()
        {
            SupportFragmentManager.Dispatch(Fragment.Created);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.Dispatch(Fragment.Detached);
            base.OnDestroy();
        }

        /// <summary>Back undoes the last back-stack transaction before it finishes the activity.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }

        private IEnumerable<Fragment> MenuFragments => SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.IsAdded);

        internal override void CreateFragmentMenus(IMenu menu)
        {
            foreach (var fragment in MenuFragments)
                fragment.OnCreateOptionsMenu(menu, MenuInflater);
        }

        internal override bool FragmentOptionsItemSelected(IMenuItem item) => MenuFragments.Any(f => f.OnOptionsItemSelected(item));
    }

    /// <summary>Shows the dialog that OnCreateDialog makes when started; dismissing it removes the fragment.</summary>
    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public override void OnStart()
        {
            base.OnStart();
            if (Dialog != null)
                return;
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            Dialog.Dismissed += () =>
            {
                if (IsAdded)
                    FragmentManager.BeginTransaction().Remove(this).Commit();
            };
            Dialog.Show();
        }

        public virtual void Dismiss()
        {
            if (Dialog != null && Dialog.IsShowing)
                Dialog.Dismiss();
            else if (IsAdded)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>Broadcasts inside the app, delivered on the main thread.</summary>
    public class LocalBroadcastManager : Java.Lang.Object
    {
        private static readonly LocalBroadcastManager Instance = new LocalBroadcastManager();
        private readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();

        public static LocalBroadcastManager GetInstance(Context context) => Instance;

        internal static void Reset()
        {
            lock (Instance._receivers)
                Instance._receivers.Clear();
        }

        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (_receivers)
                _receivers.Add((receiver, filter));
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (_receivers)
                _receivers.RemoveAll(r => r.Receiver == receiver);
        }

        public bool SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> matching;
            lock (_receivers)
                matching = _receivers.Where(r => r.Filter.Matches(intent)).Select(r => r.Receiver).ToList();
            foreach (var receiver in matching)
                AndroidDevice.Post(() => receiver.OnReceive(Android.App.Application.Context, intent));
            return matching.Count > 0;
        }
    }
}

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual bool Refreshing { get; set; }

        public event EventHandler Refresh;

        /// <summary>The user's pull-down gesture.</summary>
        public void Pull()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The host's tap on the layout stands for the pull-down gesture.</summary>
        public override bool PerformClick()
        {
            Pull();
            return true;
        }
    }
}

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public bool HomeAsUp { get; private set; }

        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        /// <summary>
        /// The action bar is always present here, whereas AppCompat gives null when the theme has
        /// no action bar and none was set with SetSupportActionBar.
        /// </summary>
        public ActionBar SupportActionBar { get; } = new ActionBar();
    }

    public class AppCompatDialogFragment : Android.Support.V4.App.DialogFragment
    {
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        internal AlertDialog(Context context)
            : base(context)
        {
        }

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                _dialog = new AlertDialog(context);
            }

            public virtual Builder SetTitle(int titleId) => SetTitle(_dialog.Context.GetString(titleId));

            public virtual Builder SetTitle(string title)
            {
                _dialog.Title = title;
                return this;
            }

            public virtual Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            public virtual Builder SetCancelable(bool cancelable)
            {
                _dialog.SetCancelable(cancelable);
                return this;
            }

            public virtual Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.SetItems(items, handler);
                return this;
            }

            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);

            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);

            public virtual Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, text, handler);

            private Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.SetButton(which, text, handler);
                return this;
            }

            /// <summary>
            /// Every Create and Show returns the one dialog this builder made, unlike AppCompat,
            /// whose builder creates a new dialog on each call.
            /// </summary>
            public virtual AlertDialog Create() => _dialog;

            public virtual AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>Holds an edit text and shows the error under it.</summary>
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }

        public TextInputLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Hint = ResourceTable.Resolve(attrs?.GetAttributeValue(null, "hint"));
        }

        public string Error { get; set; }
        public string Hint { get; set; }
    }

    public class FloatingActionButton : ImageView
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
