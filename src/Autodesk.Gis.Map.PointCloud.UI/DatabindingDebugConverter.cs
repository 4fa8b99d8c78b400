using System;
using System.Windows.Data;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    /// <summary>
    /// Data binding debuging tool
    /// This class doesn't change the value passed to the target
    /// Calling Debugger.Break() lets the application broken to allow inspecting the value
    /// </summary>
    public class DatabindingDebugConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Breaks into an attached debugger on every binding update, in either direction. The
            // value passes through unchanged, so the binding behaves as it would without this
            // converter.
            System.Diagnostics.Debugger.Break();
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            System.Diagnostics.Debugger.Break();
            return value;
        }
    }
}
