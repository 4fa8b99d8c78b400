/*
 * Builds the grid surface datum from the datum base followed by the grid parameters, and forwards
 * each lifetime step to both parts. The destructor releases only the base, because the parameters
 * own no memory.
 */
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud.Manager
{
    /// <summary>Native grid surface datum (fits 152 bytes): the datum base and the grid parameters.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PCM_GridSurface_Datum
    {
        internal PCM_Datum m_base;
        internal PCM_GridCreateParams m_gridParams;

        public static void delete(PCM_GridSurface_Datum* p)
        {
            mapImport.delete(p);
        }

        public static PCM_GridSurface_Datum* PCM_GridSurface_Datum_Ctor(PCM_GridSurface_Datum* p)
        {
            // Both constructors fill every byte of the struct, so its storage may start
            // uninitialised.
            PCM_Datum.Ctor(&p->m_base);
            PCM_GridCreateParams.PCM_GridCreateParams_Ctor(&p->m_gridParams);
            return p;
        }

        public static PCM_GridSurface_Datum* PCM_GridSurface_Datum_Ctor(PCM_GridSurface_Datum* p, PCM_GridSurface_Datum* other)
        {
            PCM_Datum.Ctor(&p->m_base, &other->m_base);
            PCM_GridCreateParams.PCM_GridCreateParams_Ctor(&p->m_gridParams, &other->m_gridParams);
            return p;
        }

        public static void PCM_GridSurface_Datum_Dtor(PCM_GridSurface_Datum* p)
        {
            PCM_Datum.Dtor(&p->m_base);
        }

        public static void op_Assign(PCM_GridSurface_Datum* p, PCM_GridSurface_Datum* other)
        {
            PCM_Datum.Assign(&p->m_base, &other->m_base);
            PCM_GridCreateParams.op_Assign(&p->m_gridParams, &other->m_gridParams);
        }

        public static PCM_GridCreateParams* get_GridParams(PCM_GridSurface_Datum* p)
        {
            // Returns a pointer into this datum, so edits made through it change the datum
            // directly.
            return &p->m_gridParams;
        }

        public static void set_GridParams(PCM_GridSurface_Datum* p, PCM_GridCreateParams* value)
        {
            // Copies the values; the caller keeps its own block.
            PCM_GridCreateParams.op_Assign(&p->m_gridParams, value);
        }
    }
}
