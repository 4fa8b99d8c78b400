/*
 * Wraps a native assigner that the constructor allocates. Assign starts work on its worker, either
 * blocking or in the background according to the async flag. The polling methods cast pImp
 * straight to its worker, so the worker must sit at the start of the native struct.
 */
namespace Autodesk.Gis.Map.PointCloud
{
    public partial class CoorSysAssigner
    {
        public unsafe CoorSysAssigner()
        {
            pImp = NativeWorker.New<CoorSysAssignerImp>();
        }

        /// <summary>Gives the index file the EPSG code (0: no coordinate system).</summary>
        public unsafe WorkerResult Assign(string file, ushort epsg, bool async)
        {
            // Fails without starting when the object has been dismantled or no file is given.
            if (null == pImp || null == file)
                return WorkerResult.Failure;
            return NativeWorker.Start(&pImp->m_worker, async, w => CoorSysAssignerImp.Assign(w, file, epsg));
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
        private unsafe void Dismantle()
        {
            NativeWorker.Delete(pImp);
            // Nulling makes a later Assign return Failure.
            pImp = null;
        }
    }
}
