// Stand-in for Mono.Android's Android.Views, Android.Widget, Android.Text and Android.Webkit:
// views that hold their state (id, text, visibility, enabled, checked, click and other events),
// view groups, lists filled from adapters, date and time pickers, and the layout inflater that
// builds views from the app's Resources/layout/*.axml, resolving "@+id/x" and "@string/x"
// through the app's Resource class and values. Nothing is drawn or measured: sizes stay 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Java.Lang;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        /// <summary>The raw value of the attribute with this local name; any namespace when null.</summary>
        string GetAttributeValue(string namespaceUri, string name);

        int GetIdAttributeResourceValue(int defaultValue);
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }

    public class DisplayMetrics : Object
    {
        public float Density { get; set; }
        public int HeightPixels { get; set; }
        public int WidthPixels { get; set; }
    }

    /// <summary>The device log: written to standard error.</summary>
    public static class Log
    {
        private static int Write(string level, string tag, string format, object[] args)
        {
            var text = args == null || args.Length == 0 ? format : string.Format(format, args);
            Console.Error.WriteLine($"{level}/{tag}: {text}");
            return text.Length;
        }

        public static int Error(string tag, string format, params object[] args) => Write("E", tag, format, args);
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        AdjustResize = 16
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66
    }

    public interface IViewParent : IJavaObject
    {
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        string Title { get; }
        bool IsVisible { get; }
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        void SetGroupVisible(int group, bool visible);
    }

    internal sealed class Menu : Object, IMenu
    {
        private readonly List<MenuItem> _items = new List<MenuItem>();

        /// <summary>
        /// The order argument is ignored, so items stay in the order they were added, whereas
        /// Android sorts a menu's items by their order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(groupId, itemId, title);
            _items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        public void SetGroupVisible(int group, bool visible)
        {
            foreach (var item in _items.Where(i => i.GroupId == group))
                item.IsVisible = visible;
        }

        private sealed class MenuItem : Object, IMenuItem
        {
            public MenuItem(int groupId, int itemId, string title)
            {
                GroupId = groupId;
                ItemId = itemId;
                Title = title;
            }

            public int GroupId { get; }
            public int ItemId { get; }
            public string Title { get; }
            public bool IsVisible { get; set; } = true;
        }
    }

    /// <summary>Adds the items of Resources/menu/NAME.xml, each in its &lt;group&gt; when it has one.</summary>
    public class MenuInflater : Object
    {
        internal MenuInflater(Context context)
        {
        }

        public virtual void Inflate(int menuRes, IMenu menu)
        {
            // Only each item's id, title and enclosing group id are read, and every item goes in
            // with order 0; Android also applies attributes such as icon, visible and
            // orderInCategory.
            foreach (var item in ResourceTable.Load("menu", menuRes).Descendants().Where(e => e.Name.LocalName == "item"))
                menu.Add(item.Parent.Name.LocalName == "group" ? ResourceTable.ResolveId(LayoutInflater.Attribute(item.Parent, "id")) : 0,
                    ResourceTable.ResolveId(LayoutInflater.Attribute(item, "id")), 0, ResourceTable.Resolve(LayoutInflater.Attribute(item, "title")));
        }
    }

    public class KeyEvent : Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class Display : Object
    {
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var metrics = Resources.System.DisplayMetrics;
            outMetrics.WidthPixels = metrics.WidthPixels;
            outMetrics.HeightPixels = metrics.HeightPixels;
            outMetrics.Density = metrics.Density;
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>An activity's window: a decor view whose content is what SetContentView gives.</summary>
    public class Window : Object
    {
        private readonly Android.Widget.FrameLayout _decor;

        internal Window(Context context)
        {
            _decor = new Android.Widget.FrameLayout(context);
            Content = new Android.Widget.FrameLayout(context) { Id = ResourceTable.Id("id", "content") };
            _decor.AddView(Content);
        }

        internal ViewGroup Content { get; }
        public virtual View DecorView => _decor;
        public SoftInput SoftInputMode { get; private set; }

        public virtual View PeekDecorView() => _decor;

        public virtual void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
    }

    public class View : Object
    {
        private ViewStates _visibility;
        private bool _enabled = true;
        private IOnKeyListener _keyListener;

        public View(Context context)
        {
            Context = context;
        }

        /// <summary>Takes id, visibility, enabled and content description from the layout's attributes.</summary>
        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
            if (attrs == null)
                return;
            Id = attrs.GetIdAttributeResourceValue(-1);
            var visibility = attrs.GetAttributeValue(null, "visibility");
            if (visibility != null)
                _visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            _enabled = attrs.GetAttributeValue(null, "enabled") != "false";
            ContentDescription = ResourceTable.Resolve(attrs.GetAttributeValue(null, "contentDescription"));
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int Id { get; set; } = -1;
        public Context Context { get; private set; }
        public IViewParent Parent { get; internal set; }
        public View RootView => Parent is View parent ? parent.RootView : this;
        public Resources Resources => Context?.Resources ?? Resources.System;
        public virtual ViewStates Visibility { get => _visibility; set => _visibility = value; }
        public virtual bool Enabled { get => _enabled; set => _enabled = value; }
        public bool LongClickable { get; set; }
        public bool IsFocused { get; private set; }
        public bool FocusableInTouchMode { get; set; }
        public string ContentDescription { get; set; }
        public Drawable Background { get; set; }
        public int BackgroundResource { get; private set; }
        /// <summary>
        /// This is always null here, whereas Android gives the window's token once the view is
        /// attached to a window.
        /// </summary>
        public IBinder WindowToken => null;
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Top { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int MeasuredWidth { get; private set; }
        public virtual int PaddingLeft { get; private set; }
        public virtual int PaddingTop { get; private set; }
        public virtual int PaddingRight { get; private set; }
        public virtual int PaddingBottom { get; private set; }

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;

        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        /// <summary>
        /// A view whose Id is -1 matches a search for -1 here, whereas Android's findViewById
        /// returns null for -1 (NO_ID) without searching.
        /// </summary>
        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        internal virtual IEnumerable<View> Descendants() => Enumerable.Repeat(this, 1);

        /// <summary>A tap: raises Click when the view is enabled and someone listens.</summary>
        public virtual bool PerformClick()
        {
            // This returns false for a disabled view without raising Click, whereas Android's
            // performClick calls the click listener whether or not the view is enabled.
            if (!Enabled || Click == null)
                return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Focuses this view, or else the first of its views that can take the focus (an edit field).</summary>
        public bool RequestFocus()
        {
            var target = Descendants().FirstOrDefault(v => v.FocusableInTouchMode);
            if (target == null)
                return false;
            foreach (var other in RootView.Descendants().Where(v => v.IsFocused && v != target))
            {
                other.IsFocused = false;
                other.FocusChange?.Invoke(other, new FocusChangeEventArgs(false));
            }
            if (!target.IsFocused)
            {
                target.IsFocused = true;
                target.FocusChange?.Invoke(target, new FocusChangeEventArgs(true));
            }
            return true;
        }

        public void SetOnKeyListener(IOnKeyListener l) => _keyListener = l;

        /// <summary>A key press: the key listener first, then KeyPress handlers.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (_keyListener != null && _keyListener.OnKey(this, e.KeyCode, e))
                return true;
            if (KeyPress == null)
                return false;
            var args = new KeyEventArgs(true, e.KeyCode, e);
            KeyPress(this, args);
            return args.Handled;
        }

        public bool Post(Action action)
        {
            AndroidDevice.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            AndroidDevice.Post(action, delayMillis);
            return true;
        }

        public float GetY() => Top;

        public virtual void GetHitRect(Rect outRect) => outRect.Set(0, Top, Width, Top + Height);

        public void GetDrawingRect(Rect outRect) => outRect.Set(0, 0, Width, Height);

        /// <summary>An animation-list in the app's drawables becomes an AnimationDrawable; other art is blank.</summary>
        public virtual void SetBackgroundResource(int resid)
        {
            BackgroundResource = resid;
            // Any drawable that is not an animation-list leaves Background null, whereas Android
            // loads the drawable itself.
            Background = ResourceTable.Exists("drawable", resid) && ResourceTable.Load("drawable", resid).Root.Name.LocalName == "animation-list" ? new AnimationDrawable() : null;
        }

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetWillNotDraw(bool willNotDraw)
        {
        }

        /// <summary>
        /// This does nothing, so the animation never runs; Android starts it on the view.
        /// </summary>
        public void StartAnimation(Animation animation)
        {
        }

        public void ClearAnimation()
        {
        }

        public virtual void Draw(Canvas canvas)
        {
        }

        /// <summary>
        /// The body is empty, so MeasuredWidth and MeasuredHeight stay 0 unless a subclass sets
        /// them; Android's default sets them from the measure specs.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public interface IOnKeyListener : IJavaObject
        {
            bool OnKey(View v, Keycode keyCode, KeyEvent e);
        }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            (child.Parent as ViewGroup)?.RemoveView(child);
            child.Parent = this;
            _children.Insert(index < 0 ? _children.Count : index, child);
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
                view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
                child.Parent = null;
            _children.Clear();
        }

        internal override View FindViewTraversal(int id)
            => Id == id ? this : _children.Select(c => c.FindViewTraversal(id)).FirstOrDefault(v => v != null);

        internal override IEnumerable<View> Descendants() => base.Descendants().Concat(_children.SelectMany(c => c.Descendants()));
    }

    /// <summary>
    /// Builds views from the app's layout files: an element names an Android.Widget, Android.Views
    /// or Android.Webkit class, or a full class name in any loaded assembly (matched without case,
    /// so Java package names find C# namespaces); &lt;include layout="@layout/x"/&gt; inflates x in
    /// place. A Factory can create or wrap each view (the binding inflater does).
    /// </summary>
    public class LayoutInflater : Object
    {
        private static readonly string[] Prefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        protected LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public IFactory Factory { get; set; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext) { Factory = Factory };

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = ResourceTable.Load("layout", resource).Root;
            // The merge children are added to root even when attachToRoot is false, whereas
            // Android throws an InflateException for a merge layout unless a root is given and
            // attachToRoot is true.
            if (element.Name.LocalName == "merge")
            {
                foreach (var child in element.Elements())
                    AddChildren(root, child);
                return root;
            }
            var view = Create(element);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private View Create(XElement element)
        {
            var name = element.Name.LocalName == "view" ? Attribute(element, "class") : element.Name.LocalName;
            var attrs = new XmlAttributeSet(element);
            var view = Factory?.OnCreateView(name, Context, attrs) ?? CreateView(name, null, attrs);
            if (view is ViewGroup group)
                foreach (var child in element.Elements())
                    AddChildren(group, child);
            return view;
        }

        private void AddChildren(ViewGroup parent, XElement child)
        {
            if (child.Name.LocalName == "include")
            {
                // Only the layout and id attributes of the include tag are used; Android also lets
                // the tag override the included root's layout_* attributes and visibility.
                var included = Inflate(ResourceTable.Id("layout", child.Attribute("layout").Value.Split('/').Last()), parent, false);
                var id = ResourceTable.ResolveId(Attribute(child, "id"));
                if (id != -1)
                    included.Id = id;
                parent.AddView(included);
            }
            else if (child.Name.LocalName != "requestFocus")
            {
                parent.AddView(Create(child));
            }
        }

        /// <summary>Creates the view of that class name with (Context, IAttributeSet), else (Context).</summary>
        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            var type = FindType((prefix ?? string.Empty) + name)
                ?? throw new InvalidOperationException($"Unknown view class '{name}' in a layout");
            // A class without a (Context, IAttributeSet) constructor is still built here, through
            // its (Context) constructor with the id set afterwards; Android's createView needs the
            // two-argument constructor and throws without it.
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            var view = withAttrs != null
                ? (View)withAttrs.Invoke(new object[] { Context, attrs })
                : (View)Activator.CreateInstance(type, Context);
            if (withAttrs == null)
                view.Id = attrs.GetIdAttributeResourceValue(-1);
            return view;
        }

        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        private static Type FindType(string name)
        {
            lock (Types)
            {
                if (Types.TryGetValue(name, out var found))
                    return found;
                var candidates = name.Contains('.') ? new[] { name } : Prefixes.Select(p => p + name).ToArray();
                var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract)
                    .FirstOrDefault(t => candidates.Any(c => string.Equals(t.FullName, c, StringComparison.OrdinalIgnoreCase)));
                return Types[name] = type;
            }
        }

        internal static string Attribute(XElement element, string name) => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        public interface IFactory : IJavaObject
        {
            /// <summary>The view for this element, or null to let the inflater create it.</summary>
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        private sealed class XmlAttributeSet : Object, IAttributeSet
        {
            private readonly List<XAttribute> _attributes;

            public XmlAttributeSet(XElement element)
            {
                _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
            }

            public string GetAttributeValue(string namespaceUri, string name)
                => _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;

            public int GetIdAttributeResourceValue(int defaultValue)
            {
                var id = ResourceTable.ResolveId(GetAttributeValue(null, "id"));
                return id == -1 ? defaultValue : id;
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1
    }

    /// <summary>There is no soft keyboard on the stand-in device.</summary>
    public class InputMethodManager : Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Views.Animations
{
    public class Animation : Object
    {
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The id is ignored and every call gives a blank Animation, whereas Android parses the
        /// anim resource and throws Resources.NotFoundException for an unknown id.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    internal sealed class SpannedString : Object, ISpanned
    {
        private readonly string _text;

        public SpannedString(string text)
        {
            _text = text ?? string.Empty;
        }

        public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => _text;
    }

    /// <summary>Html.FromHtml keeps the text: line breaks for br and p, other tags dropped.</summary>
    public static class Html
    {
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? string.Empty, "<br\\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
            return new SpannedString(System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", string.Empty)));
        }
    }

    public class InputFilterLengthFilter : Object, IInputFilter
    {
        private readonly int _max;

        public InputFilterLengthFilter(int max)
        {
            _max = max;
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            // Android's LengthFilter also shortens the kept text by one rather than cut a
            // surrogate pair in half; this one cuts at exactly keep chars.
            var keep = _max - (dest.Count() - (dend - dstart));
            if (keep >= end - start)
                return null;
            return new String(keep <= 0 ? string.Empty : new string(source.Skip(start).Take(keep).ToArray()));
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(string editable)
        {
            Editable = editable;
        }

        public string Editable { get; }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>A toast is written to the output when shown.</summary>
    public class Toast : Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));

        public virtual void Show() => AndroidDevice.Write("toast", _text);

        public virtual void Cancel()
        {
        }
    }

    public class TextView : View
    {
        private string _text = string.Empty;
        private IInputFilter[] _filters = new IInputFilter[0];
        private IOnEditorActionListener _editorActionListener;

        public TextView(Context context)
            : base(context)
        {
        }

        /// <summary>Also takes text, hint ("@string/x" resolved) and maxLength (a length filter) from the layout's attributes.</summary>
        public TextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _text = ResourceTable.Resolve(attrs?.GetAttributeValue(null, "text")) ?? string.Empty;
            Hint = ResourceTable.Resolve(attrs?.GetAttributeValue(null, "hint"));
            if (int.TryParse(attrs?.GetAttributeValue(null, "maxLength"), out var maxLength))
                _filters = new IInputFilter[] { new InputFilterLengthFilter(maxLength) };
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>Set text goes through the input filters, as setText does.</summary>
        public string Text
        {
            get => _text;
            set => SetFilteredText(Filter(value, string.Empty));
        }

        /// <summary>The text that the input filters let through when it goes in after dest.</summary>
        private string Filter(string text, string dest)
        {
            ICharSequence filtered = new String(text ?? string.Empty);
            foreach (var filter in _filters)
                filtered = filter.FilterFormatted(filtered, 0, filtered.Count(), new SpannedString(dest), dest.Length, dest.Length) ?? filtered;
            return filtered.ToString();
        }

        private void SetFilteredText(string text)
        {
            var before = _text;
            _text = text;
            // Setting the text it already has raises no events here, whereas Android's setText
            // notifies its text watchers even then.
            if (before == _text)
                return;
            OnTextChanged(new String(_text), 0, before.Length, _text.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(_text, 0, before.Length, _text.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(_text));
        }

        public string Hint { get; set; }
        public string Error { get; set; }

        public ICharSequence ErrorFormatted
        {
            get => Error == null ? null : new String(Error);
            set => Error = value?.ToString();
        }

        public float TextSize { get; set; } = 14f;
        public Paint Paint { get; } = new Paint();
        public int TextAppearance { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
        }

        /// <summary>Adds text at the end as typing does, through the input filters.</summary>
        public void Append(string text) => SetFilteredText(_text + Filter(text, _text));

        public virtual void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];

        public void SetOnEditorActionListener(IOnEditorActionListener l) => _editorActionListener = l;

        /// <summary>The keyboard's action key (Done, Next...): the listener, then EditorAction handlers.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            if (_editorActionListener != null && _editorActionListener.OnEditorAction(this, actionCode, null))
                return;
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        /// <summary>
        /// Sp is multiplied by Density just as Dip is, whereas Android scales Sp by scaledDensity,
        /// which also includes the user's font scale.
        /// </summary>
        public virtual void SetTextSize(ComplexUnitType unit, float size) => TextSize = unit == ComplexUnitType.Px ? size : size * Resources.DisplayMetrics.Density;

        /// <summary>
        /// Only the resource id is stored; Android applies the style's text size, color and other
        /// text attributes.
        /// </summary>
        public virtual void SetTextAppearance(Context context, int resId) => TextAppearance = resId;

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { FocusableInTouchMode = true; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>A tap toggles Checked; a change raises CheckedChange.</summary>
    public class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context context) : base(context) { }

        public CompoundButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _checked = attrs?.GetAttributeValue(null, "checked") == "true";
        }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override bool PerformClick()
        {
            if (!Enabled)
                return false;
            Checked = !Checked;
            // This returns true even when no Click handler ran, whereas Android's CompoundButton
            // returns what View.performClick returns, which is whether a click listener was
            // called.
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;
    }

    public class ProgressBar : View
    {
        private int _progress;

        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual int Progress
        {
            get => _progress;
            set
            {
                // The value is stored without bounds, whereas Android clamps progress to the bar's
                // range.
                if (_progress == value)
                    return;
                _progress = value;
                OnProgressSet(value);
            }
        }

        internal virtual void OnProgressSet(int progress)
        {
        }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressSet(int progress) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress));

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(int progress)
            {
                Progress = progress;
            }

            public int Progress { get; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SmoothScrollTo(int x, int y)
        {
        }
    }

    public class DatePicker : FrameLayout
    {
        private IOnDateChangedListener _listener;

        public DatePicker(Context context)
            : this(context, null)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var today = DateTime.Today;
            Year = today.Year;
            Month = today.Month - 1;
            DayOfMonth = today.Day;
        }

        public int Year { get; private set; }

        /// <summary>0 for January, as on Android.</summary>
        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
        {
            Year = year;
            Month = monthOfYear;
            DayOfMonth = dayOfMonth;
            _listener = onDateChangedListener;
        }

        /// <summary>Sets the date; the listener hears of a change.</summary>
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            if (year == Year && month == Month && dayOfMonth == DayOfMonth)
                return;
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
            _listener?.OnDateChanged(this, year, month, dayOfMonth);
        }

        public interface IOnDateChangedListener : IJavaObject
        {
            void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
        }
    }

    public class TimePicker : FrameLayout
    {
        private int _hour;
        private int _minute;

        public TimePicker(Context context)
            : this(context, null)
        {
        }

        public TimePicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var now = DateTime.Now;
            _hour = now.Hour;
            _minute = now.Minute;
        }

        public int Hour
        {
            get => _hour;
            set => SetTime(value, _minute);
        }

        public int Minute
        {
            get => _minute;
            set => SetTime(_hour, value);
        }

        public event EventHandler<TimeChangedEventArgs> TimeChanged;

        private void SetTime(int hour, int minute)
        {
            if (hour == _hour && minute == _minute)
                return;
            _hour = hour;
            _minute = minute;
            TimeChanged?.Invoke(this, new TimeChangedEventArgs(hour, minute));
        }

        public class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    public abstract class DataSetObserver : Object
    {
        public virtual void OnChanged()
        {
        }
    }

    public interface IListAdapter : IJavaObject
    {
        int Count { get; }
        Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public abstract class BaseAdapter : Object, IListAdapter
    {
        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public abstract Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

        public virtual void NotifyDataSetChanged() => _observers.ToList().ForEach(o => o.OnChanged());
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Object GetItem(int position) => null;
    }

    /// <summary>Each row a text view showing the item.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        private readonly Context _context;
        private readonly IList<T> _objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            _context = context;
            _objects = objects;
        }

        public override int Count => _objects.Count;
        public override T this[int position] => _objects[position];
        public override long GetItemId(int position) => position;

        /// <summary>
        /// textViewResourceId is ignored and a new plain TextView is made for each row; Android
        /// inflates that layout and reuses convertView when it is given.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
            => new TextView(_context) { Text = _objects[position]?.ToString() };
    }

    /// <summary>A list: its rows are the adapter's views, rebuilt when the data set changes.</summary>
    public abstract class AdapterView : ViewGroup
    {
        private IListAdapter _adapter;
        private readonly Observer _observer;

        protected AdapterView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _observer = new Observer(this);
        }

        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter?.UnregisterDataSetObserver(_observer);
                _adapter = value;
                _adapter?.RegisterDataSetObserver(_observer);
                Refill();
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        private void Refill()
        {
            // A view is built for every item at once, whereas Android's lists create only the rows
            // on screen and recycle them as they scroll.
            RemoveAllViews();
            for (var i = 0; _adapter != null && i < _adapter.Count; i++)
                AddView(_adapter.GetView(i, null, this));
        }

        /// <summary>A tap on a row.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
                return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        private sealed class Observer : DataSetObserver
        {
            private readonly AdapterView _owner;

            public Observer(AdapterView owner)
            {
                _owner = owner;
            }

            public override void OnChanged() => _owner.Refill();
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context, null) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>An edit text whose suggestions come from an adapter.</summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IListAdapter Adapter { get; set; }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        /// <summary>A tap on a suggestion: its text goes into the field.</summary>
        public void PerformCompletion(int position)
        {
            var row = Adapter.GetView(position, null, null) as TextView;
            Text = row?.Text;
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, row, position, Adapter.GetItemId(position)));
        }
    }
}

namespace Android.Webkit
{
    /// <summary>Keeps the pages it loads; the client hears each page finish.</summary>
    public class WebView : ViewGroup
    {
        private readonly List<string> _history = new List<string>();
        private WebViewClient _client = new WebViewClient();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Url => _history.LastOrDefault();

        public virtual void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();

        public virtual void LoadUrl(string url)
        {
            // Nothing is fetched; the URL is only recorded, and the client hears that the page
            // finished.
            _history.Add(url);
            AndroidDevice.Post(() => _client.OnPageFinished(this, url));
        }

        public virtual bool CanGoBack() => _history.Count > 1;

        public virtual void GoBack()
        {
            if (CanGoBack())
                _history.RemoveAt(_history.Count - 1);
        }
    }

    public class WebViewClient : Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}
