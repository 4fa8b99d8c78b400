using System.Runtime.InteropServices;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// Native reprojector: writes a new index file with the points' x and y transformed from the
    /// source's EPSG code to the target's.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CoorSysReprojectorImp
    {
        internal NativeWorker m_worker;

        internal static WorkerResult Reproject(NativeWorker* w, string src, string dest, ushort epsg)
        {
            int srcEpsg = PointFile.ReadEpsg(src);
            CoordinateSystem from = srcEpsg > 0 ? CoordinateSystemOf((ushort)srcEpsg) : null;
            CoordinateSystem to = CoordinateSystemOf(epsg);
            if (null == from || null == to)
                return WorkerResult.Failure;
            MathTransform transform = new CoordinateTransformationFactory().CreateFromCoordinateSystems(from, to).MathTransform;
            return PointFile.Transcribe(w, src, dest, (line, n) =>
            {
                if (0 == n)
                    return PointFile.IndexHeader(epsg);
                double[] point = PointFile.ParsePoint(line);
                transform.Transform(ref point[0], ref point[1]);
                return PointFile.Canonical(point);
            });
        }

        /// <summary>The codes that need no database: WGS 84, Web Mercator and the WGS 84 UTM zones.</summary>
        private static CoordinateSystem CoordinateSystemOf(ushort epsg)
        {
            if (4326 == epsg)
                return GeographicCoordinateSystem.WGS84;
            if (3857 == epsg)
                return ProjectedCoordinateSystem.WebMercator;
            if (epsg >= 32601 && epsg <= 32660)
                return ProjectedCoordinateSystem.WGS84_UTM(epsg - 32600, true);
            if (epsg >= 32701 && epsg <= 32760)
                return ProjectedCoordinateSystem.WGS84_UTM(epsg - 32700, false);
            return null;
        }
    }
}
