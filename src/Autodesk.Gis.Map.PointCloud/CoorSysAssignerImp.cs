using System.IO;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>Native coordinate system assigner: rewrites the EPSG code of an index file in place.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CoorSysAssignerImp
    {
        internal NativeWorker m_worker;

        /// <summary>The file is left as it was unless the whole rewrite succeeds.</summary>
        internal static WorkerResult Assign(NativeWorker* w, string file, ushort epsg)
        {
            if (PointFile.ReadEpsg(file) < 0)
                return WorkerResult.Failure;
            string temp = file + ".tmp";
            WorkerResult result = PointFile.Transcribe(w, file, temp, (line, n) => 0 == n ? PointFile.IndexHeader(epsg) : line);
            if (WorkerResult.Success == result)
            {
                File.Delete(file);
                File.Move(temp, file);
            }
            return result;
        }
    }
}
