/*
 * Holds the grid creation settings as plain values with no owned memory. Construction is zeroing
 * plus two defaults, copying and assignment are bitwise struct copies, and the destructor does
 * nothing. Each enum has a get and set pair; the two doubles are exposed as pointers that callers
 * read or write in place.
 */
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud.Manager
{
    /// <summary>
    /// Native grid creation parameters (40 bytes). By default: a GeoTIFF of 1 metre cells, mean
    /// values, a search radius of 3 metres and no gap filling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PCM_GridCreateParams
    {
        public enum FileType
        {
            GeoTIFF,
            ESRIASC
        }

        /// <summary>
        /// Same members in the same order as the Manager CellUnits enum, so their integer values
        /// agree.
        /// </summary>
        public enum CellUnits
        {
            Meters,
            ApproximateFeet,
            USSurveyFeet,
            FeetInches
        }

        public enum InterpolationMethod
        {
            Mean,
            Minimum,
            Maximum
        }

        /// <summary>
        /// Field order fixes the native layout. Type takes 4 bytes plus 4 of padding, cell size 8,
        /// units 4, interpolation 4, search radius 8, and fill gaps 1 plus 7 of padding: 40 in all.
        /// </summary>
        internal FileType m_type;
        internal double m_cellSize;
        internal CellUnits m_units;
        internal InterpolationMethod m_interpolation;
        internal double m_searchRadius;
        internal bool m_fillGaps;

        public static void delete(PCM_GridCreateParams* p)
        {
            // Frees only the struct; nothing inside needs releasing.
            mapImport.delete(p);
        }

        public static PCM_GridCreateParams* PCM_GridCreateParams_Ctor(PCM_GridCreateParams* p)
        {
            *p = default(PCM_GridCreateParams);
            // Zeroing already selects the first member of each enum and turns off gap filling;
            // only the doubles need explicit values.
            p->m_cellSize = 1.0;
            p->m_searchRadius = 3.0;
            return p;
        }

        public static PCM_GridCreateParams* PCM_GridCreateParams_Ctor(PCM_GridCreateParams* p, PCM_GridCreateParams* other)
        {
            *p = *other;
            return p;
        }

        public static void PCM_GridCreateParams_Dtor(PCM_GridCreateParams* p)
        {
        }

        public static void op_Assign(PCM_GridCreateParams* p, PCM_GridCreateParams* other)
        {
            *p = *other;
        }

        public static FileType get_Type(PCM_GridCreateParams* p)
        {
            return p->m_type;
        }

        public static void set_Type(PCM_GridCreateParams* p, FileType value)
        {
            p->m_type = value;
        }

        public static double* get_CellSize(PCM_GridCreateParams* p)
        {
            // The pointer is valid only while the struct it points into is alive.
            return &p->m_cellSize;
        }

        public static CellUnits get_Units(PCM_GridCreateParams* p)
        {
            return p->m_units;
        }

        public static void set_Units(PCM_GridCreateParams* p, CellUnits value)
        {
            p->m_units = value;
        }

        public static InterpolationMethod get_Interpolation(PCM_GridCreateParams* p)
        {
            return p->m_interpolation;
        }

        public static void set_Interpolation(PCM_GridCreateParams* p, InterpolationMethod value)
        {
            p->m_interpolation = value;
        }

        public static double* get_SearchRadius(PCM_GridCreateParams* p)
        {
            return &p->m_searchRadius;
        }

        public static bool get_FillGaps(PCM_GridCreateParams* p)
        {
            return p->m_fillGaps;
        }

        public static void set_FillGaps(PCM_GridCreateParams* p, bool value)
        {
            p->m_fillGaps = value;
        }
    }
}
