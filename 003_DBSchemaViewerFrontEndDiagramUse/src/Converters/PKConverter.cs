/*
 * Binding converter that shows "PK" for true and an empty string for false. The value must be a
 * bool or the cast throws, and converting back always yields null.
 */
using System;
using System.Windows.Data;

namespace DBSchemaViewer.FrontEnd.DiagramUserControls.Converters
{
    public class PKConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? "PK" : "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
