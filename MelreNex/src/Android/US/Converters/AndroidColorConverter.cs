/*
 * MvvmCross value converters that Android bindings use to turn view-model values into view values:
 * a color string into a Color, a bool into one of three visibility mappings, and a string into a
 * Java object.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Android.Graphics.Drawables;
using MvvmCross.Platform.Converters;
using Android.Views;
using MelreNex.US.Logbook;

namespace MelreNex.Android.US.Converters
{
    public class AndroidColorConverter : MvxValueConverter<string, Color>
    {
        protected override Color Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Android parses forms such as "#RRGGBB", "#AARRGGBB" or a color name. An unrecognized
            // string throws, since there is no fallback here.
            return Color.ParseColor(value);
        }
    }
    
    public class AndroidLogbookStateDrawableColorConverter : MvxValueConverter<LogbookEventType, Drawable> { }

    public class AndroidVisibilityAltConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // Invisible hides the view but keeps its layout space, unlike Gone.
            return value ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
    public class AndroidVisibilityInverseConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // This mapping is inverted, so true removes the view from layout and false shows it.
            return value ? ViewStates.Gone : ViewStates.Visible;
        }
    }
    public class AndroidVisibilityConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    /// <summary>
    /// Converts a string to a Java object for input into a clearable text view
    /// </summary>
    public class StringToJavaObjectConverter : MvxValueConverter<string, Java.Lang.Object>
    {
        protected override Java.Lang.Object Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return (Java.Lang.Object)value;
        }

    }
}
