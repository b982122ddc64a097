using Android.OS;
using Android.Views;
using Android.Widget;
using Fragment = Android.Support.V4.App.Fragment;

namespace MelreNex.Android.US.Fragments
{
	/// <summary>
	/// A labelled location field.
	/// </summary>
	public class LogbookLocationInputFragment : Fragment
	{
		private string _label;

		public static LogbookLocationInputFragment NewInstance(string label, bool isEditable)
		{
			return new LogbookLocationInputFragment { _label = label };
		}

		public TextView EditText { get; private set; }

		public string Text { get { return EditText?.Text; } }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			EditText = new EditText(Activity) { Hint = _label };
			return EditText;
		}
	}
}
