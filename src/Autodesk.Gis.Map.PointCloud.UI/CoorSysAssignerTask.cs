/*
 * Runs a coordinate-system assignment on one file as a GenericTask. Do creates a CoorSysAssigner
 * once and starts it on Output with the stored EPSG code. GetStatusMessage polls its progress and
 * raises TaskFinished once it reports finished. GetResultCode reads its result only after that
 * point. Cancel forwards to the assigner only while it is still running.
 */
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class CoorSysAssignerTask:GenericTask
    {
        private CoorSysAssigner m_CSImp;
        private ushort m_EPSGCode;

        public CoorSysAssignerTask(string source, ushort epsgCode)
        {
            // The source path is stored as Output, so the assignment targets that file itself
            // rather than writing a new one.
            Output = source;
            m_EPSGCode = epsgCode;
        }


        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            if (m_CSImp == null)
            {
                m_CSImp = new CoorSysAssigner();
                code = (ErrCode)m_CSImp.Assign(Output, m_EPSGCode, true);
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
            return string.Format(Properties.Resources.CSAssignerStatus, progress.ToString("0.00"));
        }
    }
}
