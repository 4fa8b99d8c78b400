/*
 * Wraps a native formatter that the constructor allocates. Format starts its work, either blocking
 * or in the background according to the async flag.
 */
namespace Autodesk.Gis.Map.PointCloud
{
    public partial class XYZFileFormatter
    {
        public unsafe XYZFileFormatter()
        {
            pImp = NativeWorker.New<XYZFileFormatterImp>();
        }

        /// <summary>Formats the point text src into the canonical point text dest.</summary>
        public unsafe WorkerResult Format(string src, string dest, bool async)
        {
            if (null == pImp || null == src || null == dest)
                return WorkerResult.Failure;
            return NativeWorker.Start(&pImp->m_worker, async, w => XYZFileFormatterImp.Format(w, src, dest));
        }

        private unsafe void dispose()
        {
            NativeWorker.Delete(pImp);
            // Nulling makes a later Format return Failure.
            pImp = null;
        }
    }
}
