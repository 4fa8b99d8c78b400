/*
 * Deletes the points matching a list of selection definitions from the file at Output, as a
 * GenericTask whose state is read by polling. Do builds a PointDeleter for that file and filter
 * once and starts it. GetStatusMessage reports progress and raises TaskFinished after the deleter
 * finishes, and GetResultCode reads the outcome only then. Cancel waits for the deleter to stop
 * before touching the file's index.
 */
using System.IO;
using System.Windows;
using System.Collections.Generic;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class PointDeleteTask:GenericTask
    {
        private List<SelectionDef> m_filter;
        /// <summary>
        /// Reads never return null; a filter that is unset or null becomes a new empty list.
        /// </summary>
        public List<SelectionDef> Filter
        {
            get
            {
                if (m_filter ==  null)
                {
                    m_filter = new List<SelectionDef>();
                }
                return m_filter;
            }
            set
            {
                m_filter = value;
            }
        }

        private PointDeleter m_pointDeleter;

        public PointDeleteTask(string fname, List<SelectionDef> filter)
        {
            // The file is edited in place, so one path serves as both input and Output.
            Output = fname;
            Filter = filter;
        }

        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            if (m_pointDeleter == null)
            {
                m_pointDeleter = new PointDeleter(Output, Filter, false);
                code = m_pointDeleter.Delete(true);
            }

            return code;
        }

        /// <summary>
        /// After cancelling, waits for the deleter to stop, then deletes the index file for
        /// Output.
        /// </summary>
        public override void Cancel()
        {
            if (m_pointDeleter != null)
            {
                if (!m_pointDeleter.Finished())
                    m_pointDeleter.Cancel();

                // Checks every 250 ms and blocks the caller until the deleter reports finished.
                while (!m_pointDeleter.Finished())
                {
                    System.Threading.Thread.Sleep(250);
                }
            }

            // Runs even if Do was never called, as long as the file exists.
            if (File.Exists(Output))
            {
                IndexFileDeleter fdel = new IndexFileDeleter(Output);
                fdel.Delete();
            }
        }

        public override ErrCode GetResultCode()
        {
            ErrCode result = ErrCode.Failure;
            if (m_pointDeleter != null)
            {
                if (m_pointDeleter.Finished())
                {
                    result = m_pointDeleter.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_pointDeleter != null)
            {
                progress = m_pointDeleter.Progress();
                if (m_pointDeleter.Finished())
                {
                    RaiseTaskFinishedEvent();
                }
            }
            return string.Format(Properties.Resources.FilterStatus, progress.ToString("0.00"));
        }
    }
}
