using System.Runtime.InteropServices;
using Autodesk.Gis.Map.Constants;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// Native stylization: its type, the value range of its dimension and a growable array of
    /// rules that it owns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PointCloudStylization
    {
        internal CloudStylizationType m_type;
        internal double m_minValue;
        internal double m_maxValue;
        internal PointCloudStyleRule* m_rules;
        internal uint m_count;
        internal uint m_capacity;
    }
}
