/*
 * Wraps a native reprojector that the constructor allocates. Reproject starts work on its worker,
 * either blocking or in the background according to the async flag. The polling methods cast pImp
 * directly to its worker, so the worker must sit at the start of the native struct.
 */
namespace Autodesk.Gis.Map.PointCloud
{
    public partial class CoorSysReprojector
    {
        public unsafe CoorSysReprojector()
        {
            pImp = NativeWorker.New<CoorSysReprojectorImp>();
        }

        /// <summary>Writes dest, the index file src reprojected to the EPSG code.</summary>
        public unsafe WorkerResult Reproject(string src, string dest, ushort epsg, bool async)
        {
            // Fails without starting when the object has been disposed or either path is missing.
            if (null == pImp || null == src || null == dest)
                return WorkerResult.Failure;
            return NativeWorker.Start(&pImp->m_worker, async, w => CoorSysReprojectorImp.Reproject(w, src, dest, epsg));
        }

        public unsafe bool Finished()
        {
            return NativeWorker.Finished((NativeWorker*)pImp);
        }

        public unsafe double Progress()
        {
            return NativeWorker.Progress((NativeWorker*)pImp);
        }

        public unsafe bool Cancel()
        {
            return NativeWorker.Cancel((NativeWorker*)pImp);
        }

        public unsafe WorkerResult Result()
        {
            return NativeWorker.Result((NativeWorker*)pImp);
        }

        /// <summary>Cancels the work, waits for it and frees the native object.</summary>
        private unsafe void dispose()
        {
            NativeWorker.Delete(pImp);
            // Nulling makes a later Reproject return Failure.
            pImp = null;
        }
    }
}
