/*
 * Reprojects Source into a separate Output file with a given EPSG code, as a GenericTask whose
 * state is read by polling. Do creates and starts a CoorSysReprojector once. GetStatusMessage
 * reports progress and raises TaskFinished when it is done. GetResultCode yields Failure until
 * then.
 */
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class CoorSysReprojectorTask:GenericTask
    {
        private CoorSysReprojector m_CSImp;
        private ushort m_EPSGCode;

        public string Source
        {
            get;
            set;
        }

        public CoorSysReprojectorTask(string source, string dest, ushort epsgCode)
        {
            Source = source;
            Output = dest;
            m_EPSGCode = epsgCode;
        }


        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            // The reprojector is created only on the first call; later calls skip this block and
            // return Failure without starting it again.
            if (m_CSImp == null)
            {
                m_CSImp = new CoorSysReprojector();
                code = (ErrCode)m_CSImp.Reproject(Source, Output, m_EPSGCode, true);
            }

            return code;
        }

        public override void Cancel()
        {
            if (m_CSImp != null)
            {
                if (!m_CSImp.Finished())
                    m_CSImp.Cancel();
            }
        }

        public override ErrCode GetResultCode()
        {
            ErrCode result = ErrCode.Failure;
            if (m_CSImp != null)
            {
                if (m_CSImp.Finished())
                {
                    result = (ErrCode)m_CSImp.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_CSImp != null)
            {
                progress = m_CSImp.Progress();
                if (m_CSImp.Finished())
                {
                    RaiseTaskFinishedEvent();
                }
            }
            // Progress is shown with two decimals in the current culture, so 37.5 becomes 37.50.
            return string.Format(Properties.Resources.CSReprojectorStatus, progress.ToString("0.00"));
        }
    }
}
