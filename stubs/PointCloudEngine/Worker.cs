// Stand-in for the host's point cloud engine: the part every worker shares. A worker runs its
// job on a background thread when asked to run async (at once otherwise), with percent
// progress, a cancel flag and an ErrCode result; a failed or cancelled job leaves no output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Autodesk.AutoCAD.Utilities.PointCloud
{
    public enum ErrCode
    {
        Success,
        Failure
    }

    public abstract class Worker
    {
        private volatile bool m_finished = true;
        private volatile bool m_cancel;
        private double m_progress;
        private ErrCode m_result = ErrCode.Failure;

        public bool Finished()
        {
            return m_finished;
        }

        public bool Cancel()
        {
            m_cancel = true;
            return true;
        }

        public ErrCode Result()
        {
            return m_result;
        }

        public double Progress()
        {
            return m_progress;
        }

        /// <summary>
        /// Runs the job; async returns Success once it has started. output is removed when the
        /// job fails or is cancelled.
        /// </summary>
        protected ErrCode Run(bool async, string output, Action job)
        {
            m_cancel = false;
            m_progress = 0;
            m_finished = false;
            ThreadStart run = () =>
            {
                try
                {
                    job();
                    m_progress = 100;
                    m_result = ErrCode.Success;
                }
                catch (Exception)
                {
                    if (File.Exists(output))
                        File.Delete(output);
                    m_result = ErrCode.Failure;
                }
                m_finished = true;
            };
            if (!async)
            {
                run();
                return m_result;
            }
            new Thread(run) { IsBackground = true }.Start();
            return ErrCode.Success;
        }

        /// <summary>Writes points to output, after an index header when epsg is given.</summary>
        protected void WritePoints(string output, ushort? epsg, IList<double[]> points)
        {
            using (StreamWriter writer = new StreamWriter(output))
            {
                if (epsg.HasValue)
                    writer.WriteLine(IndexFile.Header(epsg.Value));
                for (int i = 0; i < points.Count; i++)
                {
                    Step(i, points.Count);
                    writer.WriteLine(IndexFile.Canonical(points[i]));
                }
            }
        }

        /// <summary>Records done out of total as progress; stops the job when it has been cancelled.</summary>
        protected void Step(double done, double total)
        {
            m_progress = 100.0 * done / Math.Max(1.0, total);
            if (m_cancel)
                throw new OperationCanceledException();
        }
    }
}
