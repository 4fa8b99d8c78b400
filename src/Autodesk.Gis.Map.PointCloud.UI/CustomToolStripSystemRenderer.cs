/*
 * Renders tool strips with the system look except the border, whose drawing step is left empty.
 */
using System.Windows.Forms;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class CustomToolStripSystemRenderer : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
