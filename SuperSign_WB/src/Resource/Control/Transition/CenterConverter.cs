/*
 * Halves a bound double value, giving for example the centre coordinate of a width, and converts
 * in one direction only.
 */
namespace SuperSign_WB.Resource.Control.Transition
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class CenterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)value / 2.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
