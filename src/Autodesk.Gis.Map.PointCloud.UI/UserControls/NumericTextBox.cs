/*
 * Restricts a WPF TextBox to digits and a set of culture symbols. It checks each text input before
 * the text is applied and swallows the space key.
 */
using System.Globalization;
using System.Windows.Input;
using System.Windows.Controls;

namespace Autodesk.Gis.Map.PointCloud.UI.UserControls
{
    public class NumericTextBox:TextBox
    {
        /// <summary>
        /// Captured from the current culture when the box is built; the negative sign is not among
        /// them, so typing it is rejected.
        /// </summary>
        readonly string[] DefaultSupportedSymbols = new[]
                {
                    NumberFormatInfo. CurrentInfo.NumberDecimalSeparator,
                    NumberFormatInfo. CurrentInfo.NumberGroupSeparator,
                    NumberFormatInfo.CurrentInfo.PercentDecimalSeparator,
                    NumberFormatInfo.CurrentInfo.PercentGroupSeparator,
                    NumberFormatInfo.CurrentInfo.PercentSymbol,
                    NumberFormatInfo.CurrentInfo.PerMilleSymbol,
                    NumberFormatInfo.CurrentInfo.PositiveInfinitySymbol,
                    NumberFormatInfo.CurrentInfo.PositiveSign
                };

        public NumericTextBox()
        {
            SupportedSymbols = DefaultSupportedSymbols;
            PreviewKeyDown += NumericTextBox_PreviewKeyDown;
            PreviewTextInput += NumericTextBox_PreviewTextInput;
        }

        void NumericTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The space key is stopped here at key-down, separately from the text check.
            if (e.Key == Key.Space) e.Handled = true;
            base.OnPreviewKeyDown(e);
        }

        public virtual string[] SupportedSymbols { get; set; }

        /// <summary>
        /// An input that equals one whole symbol passes; otherwise every character must be a digit.
        /// For example, in an en-US culture a lone dot passes but 1 followed by a dot fails, and an
        /// empty string passes.
        /// </summary>
        bool AreAllValidNumericChars(string str)
        {
            bool ret = true;
            foreach (string symbol in SupportedSymbols)
            {
                if (str == symbol)
                    return ret;
            }

            for (int i = 0, n = str.Length; i < n; i++)
            {
                char c = str[i];
                ret &= char.IsDigit(c);
            }

            return ret;
        }
    }
}
