// Stand-in for the old WPF Toolkit (not served as a package): its DataGridTemplateColumn is
// the framework's column, published under the toolkit's XAML namespace.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGridTemplateColumn : System.Windows.Controls.DataGridTemplateColumn
    {
    }
}
