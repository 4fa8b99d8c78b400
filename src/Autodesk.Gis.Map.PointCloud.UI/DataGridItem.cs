using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Utilities.PointCloud;
using Autodesk.Gis.Map.PointCloud.Manager;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    /// <summary>
    /// A palette row. StartTaskItem runs the row's task chain, one task after another: each starts
    /// when the one before has raised TaskFinished (the palette's timer polls GetStatusMessage).
    /// </summary>
    public class DataGridItem : INotifyPropertyChanged
    {
        public ItemImp _imp;
        private bool m_isSelected;
        private List<GenericTask> m_tasks;
        private int m_current;

        public DataGridItem(ItemImp imp)
        {
            _imp = imp;
            _imp.PropertyChanged += (sender, e) => Notify(e.PropertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Called once, when the whole chain has ended.</summary>
        public GenericTask.TaskFinishedEventHandler TaskItemFinished { get; set; }

        public bool IsGroup
        {
            get { return _imp is ItemImp_Group; }
        }

        public bool IsFileInGroup
        {
            get { return null != _imp.Group; }
        }

        /// <summary>The indent level: 1 for a row in a group.</summary>
        public int Level
        {
            get { return IsFileInGroup ? 1 : 0; }
        }

        public bool IsPointCloud
        {
            get { return _imp.IsPointCloud; }
        }

        /// <summary>The source file, or the group's name.</summary>
        public string SourceFile
        {
            get { return _imp.Source; }
        }

        public string OutputFile
        {
            get { return _imp.Output; }
            set { _imp.Output = value; }
        }

        public ushort EPSGCode
        {
            get { return _imp.EPSGCode; }
            set { _imp.EPSGCode = value; }
        }

        /// <summary>A grid row's output format, from its output's extension; null for point clouds.</summary>
        public FileType? OutputType
        {
            get
            {
                if (IsPointCloud)
                    return null;
                return ".asc" == Path.GetExtension(OutputFile ?? string.Empty).ToLowerInvariant() ? FileType.ESRIASC : FileType.GeoTIFF;
            }
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                if (m_isSelected != value)
                {
                    m_isSelected = value;
                    Notify("IsSelected");
                }
            }
        }

        public RowHeaderImageStatusType RowHeaderImageStatus
        {
            get { return _imp.RowHeaderImageStatus; }
            set { _imp.RowHeaderImageStatus = value; }
        }

        public void StartTaskItem()
        {
            m_tasks = _imp.BuildTasks();
            m_current = -1;
            RowHeaderImageStatus = RowHeaderImageStatusType.JobRunning;
            StartNextTask();
        }

        public void CancelTask()
        {
            if (null == m_tasks)
                return;
            m_tasks[m_current].Cancel();
            Stop();
        }

        /// <summary>The running task's status; empty when none runs.</summary>
        public string GetStatusMessage()
        {
            return null == m_tasks ? string.Empty : m_tasks[m_current].GetStatusMessage();
        }

        public void RefreshStatus()
        {
            _imp.RefreshStatus();
        }

        /// <summary>After a new output is chosen: the row is unconverted again.</summary>
        public void ResetStatus()
        {
            RowHeaderImageStatus = RowHeaderImageStatusType.Default;
            RefreshStatus();
        }

        private void StartNextTask()
        {
            if (++m_current == m_tasks.Count)
            {
                Finish(RowHeaderImageStatusType.JobSucceeded);
                return;
            }
            GenericTask task = m_tasks[m_current];
            task.TaskFinished += OnTaskFinished;
            if (ErrCode.Success != task.Do())
                Finish(RowHeaderImageStatusType.JobFailed);
        }

        private void OnTaskFinished()
        {
            GenericTask task = m_tasks[m_current];
            task.TaskFinished -= OnTaskFinished;
            if (ErrCode.Success == task.GetResultCode())
                StartNextTask();
            else
                Finish(RowHeaderImageStatusType.JobFailed);
        }

        private void Finish(RowHeaderImageStatusType status)
        {
            Stop();
            RowHeaderImageStatus = status;
            RefreshStatus();
            TaskItemFinished?.Invoke();
        }

        /// <summary>Ends the chain; the temporary files that its cleanup tasks name are removed.</summary>
        private void Stop()
        {
            if (m_current < m_tasks.Count)
                m_tasks[m_current].TaskFinished -= OnTaskFinished;
            foreach (FileCleanupTask cleanup in m_tasks.Skip(m_current + 1).OfType<FileCleanupTask>())
                cleanup.Do();
            m_tasks = null;
        }

        private void Notify(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
