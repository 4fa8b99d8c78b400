/*
 * Returns a style rule's colour, built from the native rule's red, green and blue values.
 */
using Autodesk.AutoCAD.Colors;

namespace Autodesk.Gis.Map.PointCloud
{
    public partial class StyleRule
    {
        public unsafe Color color
        {
            get
            {
                return Color.FromRgb(m_imp->m_red, m_imp->m_green, m_imp->m_blue);
            }
        }
    }
}
