/*
 * Models one palette row: its source and output paths, an EPSG code or grid parameters, a creation
 * time and a status. Setters raise PropertyChanged so views refresh, sometimes under names not
 * declared in this class. RefreshStatus reads the disk to update the time and the status.
 * BuildTasks turns the row into the ordered tasks that convert its source, choosing by the
 * IsPointCloud flag fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Autodesk.AutoCAD.Utilities.PointCloud;
using Autodesk.Gis.Map.PointCloud.Manager;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    /// <summary>
    /// A palette row's data: a source file and its output (a point cloud row has an EPSG code, a
    /// grid row its grid parameters), its status and the chain of tasks that converts it.
    /// </summary>
    public class ItemImp : INotifyPropertyChanged
    {
        private string m_output;
        private DateTime? m_creationTime;
        private RowHeaderImageStatusType m_status;
        private ushort m_epsgCode;
        private ItemImp_Group m_group;

        public ItemImp(string source, string output, bool isPointCloud)
        {
            Source = source;
            m_output = output;
            IsPointCloud = isPointCloud;
            // Only grid rows get parameters; for a point cloud row GridParams stays null.
            if (!isPointCloud)
                GridParams = new GridCreateParams();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Source { get; }
        public bool IsPointCloud { get; }
        public GridCreateParams GridParams { get; }

        /// <summary>The group the row belongs to, null when it is in none.</summary>
        public ItemImp_Group Group
        {
            get { return m_group; }
            // Raises IsFileInGroup and Level rather than Group, so bindings to those values update
            // when the row joins or leaves a group.
            set { m_group = value; Notify("IsFileInGroup"); Notify("Level"); }
        }

        public string Output
        {
            get { return m_output; }
            // Announced under OutputFile and OutputType, not Output.
            set { m_output = value; Notify("OutputFile"); Notify("OutputType"); }
        }

        public ushort EPSGCode
        {
            get { return m_epsgCode; }
            set { m_epsgCode = value; Notify("EPSGCode"); }
        }

        /// <summary>The output's creation time; null while the row has not been converted.</summary>
        public DateTime? CreationTime
        {
            get { return m_creationTime; }
            set { m_creationTime = value; Notify("CreationTime"); }
        }

        public RowHeaderImageStatusType RowHeaderImageStatus
        {
            get { return m_status; }
            set { m_status = value; Notify("RowHeaderImageStatus"); }
        }

        public virtual bool IsValid
        {
            // Checked on every read, so a deleted source, or an output directory that Utility
            // rejects, makes the row invalid.
            get { return File.Exists(Source) && !Utility.OutputfileDirectoryInvalid(Output); }
        }

        /// <summary>Reads the output's creation time and marks an invalid row, or clears that mark.</summary>
        public void RefreshStatus()
        {
            CreationTime = File.Exists(Output) ? File.GetCreationTime(Output) : (DateTime?)null;
            // Once the row is valid again, only an Invalid mark is cleared; any other status stays
            // as it was set.
            if (!IsValid)
                RowHeaderImageStatus = RowHeaderImageStatusType.Invalid;
            else if (RowHeaderImageStatusType.Invalid == RowHeaderImageStatus)
                RowHeaderImageStatus = RowHeaderImageStatusType.Default;
        }

        public virtual List<GenericTask> BuildTasks()
        {
            if (!IsPointCloud)
                return new List<GenericTask> { new GridCreateTask(Source, Output, GridParams, false) };
            return BuildPointCloudTasks(Output);
        }

        /// <summary>The tasks that make the index file (or point text) output from the source.</summary>
        internal List<GenericTask> BuildPointCloudTasks(string output)
        {
            // Chooses by whether the source and the output have the .isd extension. For example,
            // points.xyz to cloud.isd formats into a temporary text file, imports that into
            // cloud.isd with the row's EPSG code, then deletes the temporary file.
            List<GenericTask> tasks = new List<GenericTask>();
            if (!IsIndexFile(Source) && !IsIndexFile(output))
                tasks.Add(new XYZFileFormatterTask(Source, output));
            else if (!IsIndexFile(Source))
            {
                // The cleanup task is queued after the import that reads the file; a fresh GUID
                // name keeps each temporary file separate.
                string temp = TempFile(".txt");
                tasks.Add(new XYZFileFormatterTask(Source, temp));
                tasks.Add(new ImportTask(temp, output, EPSGCode));
                tasks.Add(new FileCleanupTask(temp));
            }
            else if (!IsIndexFile(output))
                tasks.Add(new ExportTask(Source, output));
            else if (PathsEqual(Source, output))
            {
                // Source and output are one file, so nothing is copied; with EPSG code 0 the list
                // stays empty.
                if (0 != EPSGCode)
                    tasks.Add(new CoorSysAssignerTask(Source, EPSGCode));
            }
            else
            {
                ISDFileInfo info = new ISDFileInfo(Source);
                // Reprojects only when the file's own code and the row's code are both set and
                // differ, e.g. file 100 and row 200. With a file code of 0 or equal codes it
                // copies instead, then assigns the row's code if that is not 0.
                if (info.Valid && 0 != info.EPSG && 0 != EPSGCode && info.EPSG != EPSGCode)
                    tasks.Add(new CoorSysReprojectorTask(Source, output, EPSGCode));
                else
                {
                    tasks.Add(new CopyTask(Source, output));
                    if (0 != EPSGCode)
                        tasks.Add(new CoorSysAssignerTask(output, EPSGCode));
                }
            }
            return tasks;
        }

        internal static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        protected static bool IsIndexFile(string path)
        {
            // The comparison ignores case, so .ISD also counts as an index file.
            return string.Equals(Path.GetExtension(path), ".isd", StringComparison.OrdinalIgnoreCase);
        }

        private static bool PathsEqual(string a, string b)
        {
            // Full paths let a relative and an absolute spelling of one file compare equal; case
            // is ignored.
            return string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);
        }

        protected void Notify(string propertyName)
        {
            // The null-conditional call lets a row raise changes before anything has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
