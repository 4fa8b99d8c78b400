/*
 * Maps a FileType to its localized display name from the resources, GeoTIFF and ESRIASC each
 * having one; the text is shown one-way, as converting back throws.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Autodesk.Gis.Map.PointCloud.Manager;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    internal class OutputTypeToDisplayConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            string outputType = null;
            // The as-cast yields no value for null or anything that is not a boxed FileType, so
            // such input returns null instead of throwing.
            FileType? fileType = value as FileType?;

            if (!fileType.HasValue)
                outputType = null;
            else
            {
                // Any other member matches no case and also returns null.
                switch (fileType.Value)
                {
                    case FileType.GeoTIFF:
                        outputType = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.GeoTiff;
                        break;

                    case FileType.ESRIASC:
                        outputType = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.ESRIASC;
                        break;
                }
            }
            return outputType;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
