/*
 * Builds the point cloud datum from the datum base and an EPSG code. Each lifetime step is
 * forwarded to the base, and the code is copied alongside.
 */
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud.Manager
{
    /// <summary>Native point cloud datum (fits 112 bytes): the datum base and an EPSG code.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PCM_PointCloud_Datum
    {
        internal PCM_Datum m_base;
        /// <summary>
        /// Zero counts as unset; ItemImp adds no assign task for it.
        /// </summary>
        internal ushort m_epsgCode;

        public static void delete(PCM_PointCloud_Datum* p)
        {
            mapImport.delete(p);
        }

        public static PCM_PointCloud_Datum* PCM_PointCloud_Datum_Ctor(PCM_PointCloud_Datum* p)
        {
            PCM_Datum.Ctor(&p->m_base);
            // Needed because PCM_Datum.Ctor zeroes only the base; without it the code would keep
            // whatever the storage held.
            p->m_epsgCode = 0;
            return p;
        }

        public static PCM_PointCloud_Datum* PCM_PointCloud_Datum_Ctor(PCM_PointCloud_Datum* p, PCM_PointCloud_Datum* other)
        {
            PCM_Datum.Ctor(&p->m_base, &other->m_base);
            p->m_epsgCode = other->m_epsgCode;
            return p;
        }

        public static void PCM_PointCloud_Datum_Dtor(PCM_PointCloud_Datum* p)
        {
            // The code owns nothing, so only the base is released.
            PCM_Datum.Dtor(&p->m_base);
        }

        public static void op_Assign(PCM_PointCloud_Datum* p, PCM_PointCloud_Datum* other)
        {
            PCM_Datum.Assign(&p->m_base, &other->m_base);
            p->m_epsgCode = other->m_epsgCode;
        }

        public static ushort get_EPSGCode(PCM_PointCloud_Datum* p)
        {
            return p->m_epsgCode;
        }

        public static void set_EPSGCode(PCM_PointCloud_Datum* p, ushort value)
        {
            p->m_epsgCode = value;
        }
    }
}
