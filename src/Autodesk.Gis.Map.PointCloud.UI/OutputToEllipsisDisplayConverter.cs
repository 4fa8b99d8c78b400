/*
 * Shortens a path-like string so it fits a given width, keeping its file name and putting "..."
 * after a prefix of the text. Convert unpacks four bindings and hands them to Compact, which
 * binary-searches the longest prefix whose shortened form still fits, as measured by
 * MeasureTextWidth with the bound font.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using System.IO;
using System.Globalization;
using AWM = Autodesk.Windows.ToolPalette;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    internal class OutputToEllipsisDisplayConverter : System.Windows.Data.IMultiValueConverter
    {
        public static readonly String EllipsisChars = "...";

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings must arrive in the order text, width, font size, font family; any other
            // count shows an empty string.
            if(4 != values.Length)
                return string.Empty;

            String text = values[0] as String;
            // Width and size are unboxed directly, so each must be a boxed double or the cast
            // throws.
            double actualWidth = (double)values[1];
            double fontSize = (double)values[2];
            System.Windows.Media.FontFamily fontFamily = 
                values[3] as System.Windows.Media.FontFamily;

            return Compact(text, actualWidth, fontSize, fontFamily);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
        private static String Compact(String text, double actualWidth, double fontSize, FontFamily fontFamily)
        {
            if (String.IsNullOrEmpty(text))
                return text;
            if (MeasureTextWidth(text, fontSize, fontFamily) <= actualWidth)
                return text;
            String content = text;
            String strFileName = Path.GetFileName(text);
            Int32 indexStart = 0;
            Int32 deltaIndex = content.Length;
            String strCompacted = String.Empty;
            // Binary search on the prefix length: deltaIndex halves, rounding up, and a trial that
            // fits keeps its gain. For a 20-character text the steps are 10, 5, 3, 2, 1; if
            // prefixes up to 12 fit, 10 passes, 15 and 13 fail, 12 passes, 13 fails, ending at 12.
            while (deltaIndex > 1)
            {
                deltaIndex -= deltaIndex / 2;
                Int32 indexEnd = indexStart + deltaIndex;
                Int32 nTotalLength = content.Length;
                Int32 nTargetLength = indexEnd;
                if (nTargetLength <= nTotalLength)
                {
                    String strCurText = 
                        content.Substring(0, nTargetLength) + 
                        EllipsisChars + 
                        content.Substring(nTotalLength);
                    strCurText = Path.Combine(strCurText, strFileName);
                    if (MeasureTextWidth(strCurText, fontSize, fontFamily) <= actualWidth)
                    {
                        indexStart += deltaIndex;
                        strCompacted = strCurText;
                    }
                }
            }
            // When no prefix fits, the result falls back to "..." joined to the file name with a
            // directory separator.
            if (0 == indexStart)
                strCompacted = Path.Combine(EllipsisChars, strFileName);
            return strCompacted;
        }

        private static double MeasureTextWidth(String text, double fontSize, FontFamily fontFamily)
        {
            FormattedText formattedText = new FormattedText(
                text, CultureInfo.InvariantCulture, 
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()), fontSize, Brushes.Black);
            
            return formattedText.WidthIncludingTrailingWhitespace;
        }
    }
}
