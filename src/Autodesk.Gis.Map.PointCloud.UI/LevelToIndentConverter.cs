/*
 * Turns a boxed int nesting level into a left-only margin of level times c_IndentSize; converting
 * back is unsupported.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Autodesk.Gis.Map.PointCloud.UI {
  public class LevelToIndentConverter : System.Windows.Data.IValueConverter {
    /// <summary>
    /// At 0 every level yields a zero margin, e.g. level 3 gives 3 × 0 = 0.
    /// </summary>
    private const double c_IndentSize = 0;

    public object Convert(object o, 
        System.Type type, object parameter, 
        System.Globalization.CultureInfo culture) {
      return new Thickness((int) o*c_IndentSize, 0, 0, 0);
    }
    public object ConvertBack(object o, System.Type type, 
        object parameter,
      System.Globalization.CultureInfo culture) 
    {
      throw new System.NotSupportedException();
    }
  }
}
