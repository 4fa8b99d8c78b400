using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// The state that each worker Imp keeps in unmanaged memory: progress in percent, the finished
    /// and cancel flags, the result and the handle of the background thread.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct NativeWorker
    {
        private double m_progress;
        private int m_finished;
        private int m_cancel;
        private int m_result;
        private IntPtr m_thread;

        /// <summary>The work itself; it reports progress through Step and stops when Step says so.</summary>
        internal delegate WorkerResult Job(NativeWorker* worker);

        internal static T* New<T>() where T : unmanaged
        {
            T* p = (T*)mapImport.@new((ulong)sizeof(T));
            *p = default(T);
            NativeWorker* w = (NativeWorker*)p;
            w->m_finished = 1;
            w->m_result = (int)WorkerResult.Failure;
            return p;
        }

        /// <summary>Cancels the work, waits for it and frees the Imp that starts with this worker.</summary>
        internal static void Delete(void* imp)
        {
            NativeWorker* w = (NativeWorker*)imp;
            if (null == w)
                return;
            w->m_cancel = 1;
            if (IntPtr.Zero != w->m_thread)
            {
                GCHandle handle = GCHandle.FromIntPtr(w->m_thread);
                ((Thread)handle.Target).Join();
                handle.Free();
            }
            mapImport.delete(w);
        }

        /// <summary>
        /// Runs the job on a background thread when async (the result is then Success once it has
        /// started), or at once. Fails while an earlier job still runs.
        /// </summary>
        internal static WorkerResult Start(NativeWorker* w, bool async, Job job)
        {
            if (0 == Volatile.Read(ref w->m_finished))
                return WorkerResult.Failure;
            if (IntPtr.Zero != w->m_thread)
            {
                GCHandle.FromIntPtr(w->m_thread).Free();
                w->m_thread = IntPtr.Zero;
            }
            w->m_progress = 0;
            w->m_cancel = 0;
            w->m_finished = 0;
            if (!async)
            {
                Run(w, job);
                return (WorkerResult)w->m_result;
            }
            Thread thread = new Thread(() => Run(w, job));
            thread.IsBackground = true;
            w->m_thread = GCHandle.ToIntPtr(GCHandle.Alloc(thread));
            thread.Start();
            return WorkerResult.Success;
        }

        private static void Run(NativeWorker* w, Job job)
        {
            WorkerResult result;
            try
            {
                result = job(w);
            }
            catch (Exception)
            {
                result = WorkerResult.Failure;
            }
            if (WorkerResult.Success == result)
                w->m_progress = 100;
            w->m_result = (int)result;
            Volatile.Write(ref w->m_finished, 1);
        }

        /// <summary>Records the progress; false when the work has been cancelled.</summary>
        internal static bool Step(NativeWorker* w, double percent)
        {
            w->m_progress = percent;
            return 0 == Volatile.Read(ref w->m_cancel);
        }

        /// <summary>
        /// The state of the worker at w; without one, the work counts as finished (progress 1.0),
        /// cancelled and failed.
        /// </summary>
        internal static bool Finished(NativeWorker* w)
        {
            return null == w || w->Finished();
        }

        internal static double Progress(NativeWorker* w)
        {
            return null == w ? 1.0 : w->m_progress;
        }

        internal static bool Cancel(NativeWorker* w)
        {
            return null == w || w->Cancel();
        }

        internal static WorkerResult Result(NativeWorker* w)
        {
            return null == w ? WorkerResult.Failure : w->Result();
        }

        internal bool Finished()
        {
            return 0 != Volatile.Read(ref m_finished);
        }

        internal double Progress()
        {
            return m_progress;
        }

        internal bool Cancel()
        {
            Volatile.Write(ref m_cancel, 1);
            return true;
        }

        internal WorkerResult Result()
        {
            return (WorkerResult)m_result;
        }
    }
}
