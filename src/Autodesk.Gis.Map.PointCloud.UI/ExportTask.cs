/*
 * Exports Source into Output as a GenericTask whose state is read by polling. Do creates a
 * FileExporter once, initialises it with both paths and starts the export. GetStatusMessage
 * reports its progress and raises TaskFinished once it has finished, and GetResultCode returns
 * Failure until then. Cancel acts only on an exporter that is still running and returns without
 * waiting.
 */
using System.Windows;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class ExportTask:GenericTask
    {
        public string Source
        {
            get;
            set;
        }

        private FileExporter m_fileExporter;

        public ExportTask(string src, string dest)
        {
            Source = src;
            Output = dest;
        }

        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            // Only the first call builds and starts the exporter; any later call returns Failure.
            if (m_fileExporter == null)
            {
                m_fileExporter = new FileExporter();
                // The exporter gets both paths before Export is called; the third Init argument is
                // left null.
                m_fileExporter.Init(Source, Output, null);
                code = m_fileExporter.Export(true);
            }

            return code;
        }

        public override void Cancel()
        {
            if (m_fileExporter != null)
            {
                if (!m_fileExporter.Finished())
                    m_fileExporter.Cancel();
            }
        }

        public override ErrCode GetResultCode()
        {
            ErrCode result = ErrCode.Failure;
            if (m_fileExporter != null)
            {
                if (m_fileExporter.Finished())
                {
                    result = m_fileExporter.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_fileExporter != null)
            {
                progress = m_fileExporter.Progress();
                if (m_fileExporter.Finished())
                {
                    RaiseTaskFinishedEvent();
                }
            }
            return string.Format(Properties.Resources.ExportStatus, progress.ToString("0.00"));
        }
    }
}
