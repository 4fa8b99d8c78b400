/*
 * Builds a grid from one point-cloud file as a GenericTask whose state is read by polling. Do
 * configures a GridCreator from the GridCreateParams, converts cell size and search radius to
 * metres unless the task belongs to a group, takes the EPSG code from the source's file info, and
 * starts creation into Output. GetStatusMessage reports progress and raises TaskFinished once the
 * creator has finished, and GetResultCode reads its result only after that.
 */
using System;
using System.Windows;
using Autodesk.AutoCAD.Utilities.PointCloud;
using Autodesk.Gis.Map.PointCloud.Manager;
using System.IO;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class GridCreateTask:GenericTask
    {
        public string Source
        {
            get;
            set;
        }

        private GridCreator m_gridCreator;
        private GridCreateParams m_gp;
        /// <summary>
        /// When true, cell size and search radius are not set here, so the creator keeps whatever
        /// values it already holds.
        /// </summary>
        private bool m_group;

        public GridCreateTask(string src, string dest, GridCreateParams gp, bool isGroup)
        {
            m_group = isGroup;
            m_gp = gp;
            Source = src;
            Output = dest;
        }

        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            if (m_gridCreator == null)
            {
                m_gridCreator = new GridCreator();
                // If Source is missing, no file is added and none of the settings below are
                // applied, yet Create is still called on the bare creator.
                if (File.Exists(Source))
                {
                    m_gridCreator.AddFile(Source);
                    // Gap filling, bound filling and interpolation are always switched on; only
                    // FillGaps and the interpolation method come from the parameters.
                    m_gridCreator.FillAllGaps = true;
                    m_gridCreator.FillBounds = true;
                    m_gridCreator.Interpolate = true;
                    m_gridCreator.FillGaps = m_gp.FillGaps;
                    m_gridCreator.InterpolationMethod = m_gp.Interpolation;
                    if (!m_group)
                    {
                        double scaleRatio;
                        // Converts the user's units to metres. For example, a cell size of 10 in
                        // USSurveyFeet gives 3.048006096 metres, and 10 in ApproximateFeet or
                        // FeetInches gives 3.048. Meters and any unlisted unit use a ratio of 1.0.
                        switch (m_gp.Units)
                        {
                            case CellUnits.Meters:
                                scaleRatio = 1.0;
                                break;
                            case CellUnits.ApproximateFeet:
                                scaleRatio = 0.3048;
                                break;
                            case CellUnits.USSurveyFeet:
                                scaleRatio = 0.3048006096012192;
                                break;
                            case CellUnits.FeetInches:
                                scaleRatio = 0.3048;
                                break;
                            default:
                                scaleRatio = 1.0;
                                break;
                        }
                        m_gridCreator.CellSize = (float)(scaleRatio * m_gp.CellSize);
                        m_gridCreator.WeightRadius = (float)(scaleRatio * m_gp.SearchRadius);
                    }
                    // The EPSG code is copied only from a valid file info; otherwise the creator's
                    // own code stays in place.
                    ISDFileInfo info = new ISDFileInfo(Source);
                    if (info.Valid)
                    {
                        m_gridCreator.EPSGCode = info.EPSG;
                    }
                }

                code = m_gridCreator.Create(Output, true);
            }

            return code;
        }

        public override void Cancel()
        {
            if (m_gridCreator != null)
            {
                if (!m_gridCreator.Finished())
                    m_gridCreator.Cancel();
            }
        }

        public override ErrCode GetResultCode()
        {
            ErrCode result = ErrCode.Failure;
            if (m_gridCreator != null)
            {
                if (m_gridCreator.Finished())
                {
                    result = m_gridCreator.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_gridCreator != null)
            {
                progress = m_gridCreator.Progress();
                if (m_gridCreator.Finished())
                {
                    RaiseTaskFinishedEvent();
                }
            }
            return string.Format(Properties.Resources.CreateGridStatus, progress.ToString("0.00"));
        }
    }
}
