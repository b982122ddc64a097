/*
 * Binding converter that returns the negation of a boolean, so true becomes false and false
 * becomes true.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace MelreNex.Core.US.ViewModels.Converters
{
    public class InvertBoolConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
