/*
 * Chooses a text brush from a selection flag, white for true and black for false, for one-way
 * bindings only, since converting back throws.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;
using Autodesk.Gis.Map.PointCloud.Manager;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    internal class ForegroundColorConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Direct unboxing: a null or non-bool value throws NullReferenceException or
            // InvalidCastException here, as nothing catches it.
            bool isSelected = (bool)value;
            
            if (true == isSelected)
            {
                return System.Windows.Media.Brushes.White;
            }
            else
            {
                return System.Windows.Media.Brushes.Black;
            }
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
