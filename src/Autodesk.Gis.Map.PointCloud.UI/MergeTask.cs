/*
 * Merges a list of point-cloud files into Output as a GenericTask whose state is read by polling.
 * Do adds each source that exists to a FileMerger, sets the EPSG code if one was given and starts
 * the merge. When the merger reports finished, GetStatusMessage can remove the sources' index
 * files before raising TaskFinished. GetResultCode reads the merger's result.
 */
using System.IO;
using System.Collections.Generic;
using System.Windows;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class MergeTask:GenericTask
    {
        private ushort m_EPSGCode;
        /// <summary>
        /// When set, the sources' index files are deleted once the merge has finished.
        /// </summary>
        private bool m_bUseTempISD;
        private FileMerger m_fileMerger;
        private List<string> m_list;

        /// <summary>
        /// Never returns null: a null list, whether never set or assigned, is replaced by a new
        /// empty one on read.
        /// </summary>
        public List<string> SourceList
        {
            get
            {
                if (m_list == null)
                {
                    m_list = new List<string>();
                }
                return m_list;
            }
            set
            {
                m_list = value;
            }
        }

        public MergeTask(List<string> srcList, string output, ushort uEPSGCode, bool useTempISD)
        {
            SourceList = srcList;
            Output = output;
            m_EPSGCode = uEPSGCode;
            m_bUseTempISD = useTempISD;
        }

        public override ErrCode Do()
        {
            ErrCode code = ErrCode.Failure;
            if (m_fileMerger == null)
            {
                m_fileMerger = new FileMerger();
                
                foreach (string fname in SourceList)
                {
                    // Paths that don't exist are skipped silently; if none exist, the merge still
                    // starts with no files.
                    if (File.Exists(fname))
                        m_fileMerger.AddFile(fname);
                }

                // Zero means no code was chosen, so the merger keeps its own.
                if (m_EPSGCode != 0)
                    m_fileMerger.SetEPSGCode(m_EPSGCode);

                code = m_fileMerger.MergeFiles(Output, true);
            }

            return code;
        }

        public override void Cancel()
        {
            if (m_fileMerger != null)
            {
                if (!m_fileMerger.Finished())
                    m_fileMerger.Cancel();
            }
        }

        public override ErrCode GetResultCode()
        {
            ErrCode result = ErrCode.Failure;
            if (m_fileMerger != null)
            {
                if (m_fileMerger.Finished())
                {
                    result = m_fileMerger.Result();
                }
            }
            return result;
        }

        public override string GetStatusMessage()
        {
            double progress = 0;
            if (m_fileMerger != null)
            {
                progress = m_fileMerger.Progress();
                if (m_fileMerger.Finished())
                {
                    if (m_bUseTempISD)
                    {
                        // One try covers the whole loop, so the first failing deletion stops the
                        // rest and its error is dropped. This block runs again on every status
                        // call after finishing.
                        try
                        {
                            foreach (string fname in SourceList)
                            {
                                IndexFileDeleter fdel = new IndexFileDeleter(fname);
                                fdel.Delete();
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    RaiseTaskFinishedEvent();
                }
            }
            return string.Format(Properties.Resources.MergeStatus, progress.ToString("0.00"));
        }
    }
}
