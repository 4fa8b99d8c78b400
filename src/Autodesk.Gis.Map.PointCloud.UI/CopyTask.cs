/*
 * Copies Source to Output through a FileCopier and exposes the copy as a GenericTask whose
 * progress and result are read by polling. Do builds the copier once and starts it only when the
 * output's folder passes Utility's check; otherwise it returns Failure. GetStatusMessage raises
 * TaskFinished on every call made after the copier reports finished, so handlers must tolerate
 * repeats.
 */
using System.Windows;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class CopyTask:GenericTask
    {
        public string Source
        {
            get;
            set;
        }

        private FileCopier m_fileCopier;

        public CopyTask(string src, string dest)
        {
            Source = src;
            Output = dest;
        }

        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            if (m_fileCopier == null)
            {
                // The copier is kept even when the folder check fails, so calling Do again won't
                // retry the copy.
                m_fileCopier = new FileCopier(Source, Output);
                // Copying starts only when the output's folder is valid.
                if (!Utility.OutputfileDirectoryInvalid(Output))
                    code = m_fileCopier.Copy(true);
            }

            return code;
        }

        public override void Cancel()
        {
            if (m_fileCopier != null)
            {
                if (!m_fileCopier.Finished())
                    m_fileCopier.Cancel();
            }
        }

        public override ErrCode GetResultCode()
        {
            // Failure is also the answer while the copy is still running, so read this only after
            // finishing has been signalled.
            ErrCode result = ErrCode.Failure;
            if (m_fileCopier != null)
            {
                if (m_fileCopier.Finished())
                {
                    result = m_fileCopier.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_fileCopier != null)
            {
                progress = m_fileCopier.Progress();
                if (m_fileCopier.Finished())
                {
                    RaiseTaskFinishedEvent();
                }
            }
            return string.Format(Properties.Resources.CopyStatus, progress.ToString("0.00"));
        }
    }
}
