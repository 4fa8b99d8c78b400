/*
 * Imports Source into Output as a GenericTask whose state is read by polling. Do initialises a
 * FileImporter with both paths and the EPSG code, then starts it. GetStatusMessage reports
 * progress and raises TaskFinished once the importer has finished, and GetResultCode gives Failure
 * until then. Cancel here blocks until the importer stops.
 */
using System.Windows;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class ImportTask:GenericTask
    {
        public string Source
        {
            get;
            set;
        }

        private FileImporter m_fileImporter;
        private ushort m_EPSGCode;


        public ImportTask(string source, string output, ushort epsgCode)
        {
            Source = source;
            Output = output;
            m_EPSGCode = epsgCode;
        }


        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            if (m_fileImporter == null)
            {
                m_fileImporter = new FileImporter();
                // The EPSG code is passed as text, so 4326 becomes the string 4326; the third
                // argument is left null.
                m_fileImporter.Init(Source, Output, null, m_EPSGCode.ToString());
                code = m_fileImporter.Import(true);
            }

            return code;
        }

        public override void Cancel()
        {
            if (m_fileImporter != null)
            {
                if (!m_fileImporter.Finished())
                    m_fileImporter.Cancel();

                // Polls every 250 ms until the importer reports finished, holding the calling
                // thread the whole time. A worker that never finishes keeps Cancel from returning.
                while (!m_fileImporter.Finished())
                {
                    System.Threading.Thread.Sleep(250);
                }
            }
        }

        public override ErrCode GetResultCode() 
        {
            ErrCode result = ErrCode.Failure;
            if (m_fileImporter != null)
            {
                if (m_fileImporter.Finished())
                {
                    result = m_fileImporter.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_fileImporter != null)
            {
                progress = m_fileImporter.Progress();
                if (m_fileImporter.Finished())
                {
                    RaiseTaskFinishedEvent();
                }
            }
            return string.Format(Properties.Resources.ImportStatus, progress.ToString("0.00"));
        }
    }
}
