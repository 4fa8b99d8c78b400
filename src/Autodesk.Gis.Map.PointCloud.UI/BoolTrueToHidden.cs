/*
 * Converts a bound value to a WPF Visibility by parsing its text as a boolean: true collapses the
 * element, false shows it, and the visibility passes back unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class BoolTrueToHidden : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Default result: text that Boolean.Parse rejects, or a null value whose ToString
            // throws, lands in the empty catch and leaves Collapsed.
            Visibility visibility = Visibility.Collapsed;
            try
            {
                bool v = Boolean.Parse(value.ToString());
                if(v)
                {
                    visibility = Visibility.Collapsed;
                }
                else
                {
                    visibility = Visibility.Visible;
                }
            }
            catch (System.Exception)
            {                
            }
            return visibility;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }  
}
