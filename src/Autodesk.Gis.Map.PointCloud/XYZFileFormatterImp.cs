/*
 * Forwards polling to its embedded worker. Format copies src to dest through PointFile.Transcribe,
 * rewriting each line the parser reads as a point into canonical text.
 */
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>Native XYZ formatter: turns point text into canonical point text.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct XYZFileFormatterImp
    {
        /// <summary>
        /// Kept as the first field, so a pointer to this struct also serves as a NativeWorker
        /// pointer.
        /// </summary>
        internal NativeWorker m_worker;

        public bool Finished()
        {
            return m_worker.Finished();
        }

        public double Progress()
        {
            return m_worker.Progress();
        }

        public bool Cancel()
        {
            return m_worker.Cancel();
        }

        public WorkerResult Result()
        {
            return m_worker.Result();
        }

        internal static WorkerResult Format(NativeWorker* w, string src, string dest)
        {
            return PointFile.Transcribe(w, src, dest, (line, n) =>
            {
                double[] point = PointFile.ParsePoint(line);
                // A line that ParsePoint rejects yields null, which is left to Transcribe to
                // handle.
                return null == point ? null : PointFile.Canonical(point);
            });
        }
    }
}
