/*
 * Holds one native style rule in unmanaged memory, with static helpers that set up, copy, free and
 * compare it through raw pointers. The StyleRule wrapper allocates the memory with mapImport.@new
 * and then calls a Ctor here on it. The rule owns no pointers, so copying it is a plain bitwise
 * struct copy. The getters return field addresses, so callers read and write the rule in place.
 */
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// Native style rule: the value range it covers, its visibility and its colour. It owns no
    /// memory, so copies are plain.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PointCloudStyleRule
    {
        internal double m_minValue;
        internal double m_maxValue;
        internal bool m_visible;
        internal byte m_red;
        internal byte m_green;
        internal byte m_blue;

        /// <summary>
        /// Releases memory from mapImport.@new; a null pointer is ignored there.
        /// </summary>
        public static void delete(PointCloudStyleRule* p)
        {
            mapImport.delete(p);
        }

        /// <summary>A new rule is visible, black, over an empty range.</summary>
        public static PointCloudStyleRule* PointCloudStyleRule_Ctor(PointCloudStyleRule* p)
        {
            *p = default(PointCloudStyleRule);
            // The default value leaves visible false, so the constructor sets it to true.
            p->m_visible = true;
            return p;
        }

        public static PointCloudStyleRule* PointCloudStyleRule_Ctor(PointCloudStyleRule* p, PointCloudStyleRule* other)
        {
            *p = *other;
            return p;
        }

        /// <summary>
        /// Empty because the rule owns nothing; delete alone frees its memory.
        /// </summary>
        public static void PointCloudStyleRule_Dtor(PointCloudStyleRule* p)
        {
        }

        public static void op_Assign(PointCloudStyleRule* p, PointCloudStyleRule* other)
        {
            *p = *other;
        }

        public static bool* get_visible(PointCloudStyleRule* p)
        {
            // The returned address stays valid only while p's memory is allocated.
            return &p->m_visible;
        }

        public static double* get_minValue(PointCloudStyleRule* p)
        {
            return &p->m_minValue;
        }

        public static double* get_maxValue(PointCloudStyleRule* p)
        {
            return &p->m_maxValue;
        }

        internal static bool Equals(PointCloudStyleRule* a, PointCloudStyleRule* b)
        {
            // Doubles are compared exactly, so a NaN bound makes a rule unequal even to itself.
            return a->m_minValue == b->m_minValue && a->m_maxValue == b->m_maxValue &&
                a->m_visible == b->m_visible && a->m_red == b->m_red &&
                a->m_green == b->m_green && a->m_blue == b->m_blue;
        }
    }
}
