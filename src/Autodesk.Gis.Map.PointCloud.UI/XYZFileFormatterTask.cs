/*
 * Reformats Source into Output through an XYZFileFormatter, as a GenericTask whose state is read
 * by polling. Do creates the formatter once and starts it. GetStatusMessage reports progress under
 * the import status text and raises TaskFinished once the formatter has finished. GetResultCode
 * reads the result only then.
 */
using System.Windows;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class XYZFileFormatterTask:GenericTask
    {
        public string Source
        {
            get;
            set;
        }

        private XYZFileFormatter m_XYZFFImp;

        public XYZFileFormatterTask(string source, string dest)
        {
            Source = source;
            Output = dest;
        }


        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            // Later calls return Failure and don't restart the formatter.
            if (m_XYZFFImp == null)
            {
                m_XYZFFImp = new XYZFileFormatter();
                code = (ErrCode)m_XYZFFImp.Format(Source, Output, true);
            }

            return code;
        }

        public override void Cancel()
        {
            if (m_XYZFFImp != null)
            {
                if (!m_XYZFFImp.Finished())
                    m_XYZFFImp.Cancel();

                // Blocks, checking every 250 ms, until the formatter reports finished, whether it
                // was cancelled just now or had already stopped.
                while (!m_XYZFFImp.Finished())
                {
                    System.Threading.Thread.Sleep(250);
                }
            }
        }

        public override ErrCode GetResultCode()
        {
            ErrCode result = ErrCode.Failure;
            if (m_XYZFFImp != null)
            {
                if (m_XYZFFImp.Finished())
                {
                    result = (ErrCode)m_XYZFFImp.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_XYZFFImp != null)
            {
                progress = m_XYZFFImp.Progress();
                if (m_XYZFFImp.Finished())
                {
                    RaiseTaskFinishedEvent();
                }
            }
            return string.Format(Properties.Resources.ImportStatus, progress.ToString("0.00"));
        }
    }
}
