using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZALRIRIA.KeywordFinder.Utils
{
    /// <summary>
    /// Binds a view to the opposite of a boolean, such as showing Start while Stop is hidden.
    /// </summary>
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }
}
