/*
 * Each Include overload subscribes to an event or reads and writes a property of one Android
 * widget, collection, command or MvvmCross type, so those members are referenced from compiled
 * code. The handlers only echo values back, for example by appending an empty string to Text or by
 * flipping Checked. The methods share no state and need no call order.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Util;
using MvvmCross.Platform.IoC;
using Android.Content;
using Android.Support.V7.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Converters;

namespace MelreNex.Android
{
	/// <summary>
	/// This class is never actually executed, but when Xamarin linking is enabled it does how to ensure types and properties
	/// are preserved in the deployed app
	/// </summary>
	public class LinkerPleaseInclude
	{
		public void Include(Button button)
		{
			button.Click += (s, e) => button.Text = button.Text +  "";
		}

		public void Include(CheckBox checkBox)
		{
			checkBox.CheckedChange += (sender, args) => checkBox.Checked = ! checkBox.Checked;
		}

		public void Include(Switch @switch)
		{
			@switch.CheckedChange += (sender, args) => @switch.Checked = ! @switch.Checked;
		}

		public void Include(View view)
		{
			view.Click += (sender, e) => view.ContentDescription = view.ContentDescription + "";
		}

		public void Include(TextView text)
		{
			text.TextChanged += (sender, args) => text.Text = text.Text + "";
            // Unlike the handler above, this Hint read and write runs as soon as the method is
            // called, not on a text change.
            text.Hint = text.Hint + "";
		}

        public void Include(CheckedTextView text)
        {
            text.TextChanged += (sender, args) => text.Text = text.Text + "";
            text.Hint = text.Hint + "";
        }

		public void Include(CompoundButton cb)
		{
			cb.CheckedChange += (sender, args) => cb.Checked = ! cb.Checked;
		}

		public void Include(SeekBar sb)
		{
			// The handler both reads and sets Progress, so the getter and the setter are both
			// referenced.
			sb.ProgressChanged += (object sender, SeekBar.ProgressChangedEventArgs args) => sb.Progress = (sb.Progress + 1);
		}

        public void Include(AppCompatActivity act)
        {
            act.Title = (act.Title + "");
        }

		public void Include(INotifyCollectionChanged changed)
		{
			changed.CollectionChanged +=
                (s, e) =>
                {
                    // Reads all five NotifyCollectionChangedEventArgs properties so each one is
                    // referenced; the resulting string is discarded.
                    var test = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
                };
		}

		public void Include(ICommand command)
		{
			command.CanExecuteChanged += (s, e) => 
			{ 
				// Touches both CanExecute and Execute, passing null as the command parameter.
				if (command.CanExecute(null)) command.Execute(null);
			};
		}

        public void Include(MvxPropertyInjector injector)
        {
            // Assigning a new instance to the parameter references the parameterless constructor;
            // the caller's variable is not changed.
            injector = new MvxPropertyInjector();
        }

		public void Include(INotifyPropertyChanged changed)
		{
			changed.PropertyChanged += (sender, e) =>
			{
				var test = e.PropertyName;
			};
		}
    }
}
