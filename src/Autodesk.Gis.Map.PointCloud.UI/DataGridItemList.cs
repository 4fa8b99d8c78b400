using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Gis.Map;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    /// <summary>
    /// The rows of a palette (point clouds or grid surfaces): each group row is followed by its
    /// children. It holds the rules for the palette's buttons, the list operations and the
    /// palette's local data.
    /// </summary>
    public class DataGridItemList : ObservableCollection<DataGridItem>
    {
        public DataGridItemList(bool isPointCloud)
        {
            IsPointCloud = isPointCloud;
            LocalDataFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "PointCloudPalettes", isPointCloud ? "PointCloud.txt" : "GridSurface.txt");
        }

        public bool IsPointCloud { get; }

        /// <summary>The plain file that keeps the rows between sessions.</summary>
        public string LocalDataFile { get; set; }

        public List<DataGridItem> SelectedItems
        {
            get { return this.Where(i => i.IsSelected).ToList(); }
        }

        #region Button rules

        public bool IsRemoveGroupBtnVisible(IEnumerable<DataGridItem> sel)
        {
            return sel.Any() && sel.All(i => i.IsGroup);
        }

        public bool IsGenerateEnabled(IEnumerable<DataGridItem> sel)
        {
            return sel.Any(i => !i.IsFileInGroup) && !ContainsInvalidateItem(sel);
        }

        public bool IsAddToMapEnabled(IEnumerable<DataGridItem> sel)
        {
            return sel.Any(CanAddToMap);
        }

        public bool IsRemoveFromGroupBtnEnable(IEnumerable<DataGridItem> sel)
        {
            return sel.Any() && sel.All(i => i.IsFileInGroup);
        }

        public bool ContainsInvalidateItem(IEnumerable<DataGridItem> sel)
        {
            return sel.Any(i => RowHeaderImageStatusType.Invalid == i.RowHeaderImageStatus);
        }

        #endregion

        #region List operations

        /// <summary>Adds a row for each file that no row has yet, its output beside it; returns the new rows.</summary>
        public List<DataGridItem> AddUniqueFiles(IEnumerable<string> files)
        {
            List<DataGridItem> added = new List<DataGridItem>();
            foreach (string file in files.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                if (this.Any(i => !i.IsGroup && string.Equals(i.SourceFile, file, StringComparison.OrdinalIgnoreCase)))
                    continue;
                DataGridItem item = new DataGridItem(new ItemImp(file, Path.ChangeExtension(file, DefaultExtension), IsPointCloud));
                item.RefreshStatus();
                Add(item);
                added.Add(item);
            }
            return added;
        }

        /// <summary>Groups the selected file rows that are in no group; the group takes the first one's place.</summary>
        public DataGridItem CreateGroup()
        {
            List<DataGridItem> files = SelectedItems.Where(i => !i.IsGroup && !i.IsFileInGroup).ToList();
            if (0 == files.Count)
                return null;
            int n = 1;
            while (this.Any(i => i.IsGroup && ("Group" + n) == i.SourceFile))
                n++;
            string name = "Group" + n;
            ItemImp_Group imp = new ItemImp_Group(name,
                Path.Combine(Path.GetDirectoryName(files[0].SourceFile), name + DefaultExtension), IsPointCloud);
            DataGridItem group = new DataGridItem(imp);
            Insert(IndexOf(files[0]), group);
            foreach (DataGridItem file in files)
            {
                Remove(file);
                file._imp.Group = imp;
                imp.Children.Add(file);
                Insert(IndexOf(group) + imp.Children.Count, file);
            }
            group.RefreshStatus();
            return group;
        }

        /// <summary>Removes the selected groups with their rows.</summary>
        public void RemoveGroup()
        {
            foreach (DataGridItem group in SelectedItems.Where(i => i.IsGroup))
            {
                foreach (DataGridItem child in ((ItemImp_Group)group._imp).Children)
                    Remove(child);
                Remove(group);
            }
        }

        /// <summary>Removes the selected file rows, also from their groups.</summary>
        public void RemoveFile()
        {
            foreach (DataGridItem file in SelectedItems.Where(i => !i.IsGroup))
            {
                file._imp.Group?.Children.Remove(file);
                Remove(file);
            }
        }

        /// <summary>The selected rows leave their groups and follow them as rows of their own.</summary>
        public void RemoveFromGroup()
        {
            foreach (DataGridItem file in SelectedItems.Where(i => i.IsFileInGroup).Reverse())
            {
                ItemImp_Group group = file._imp.Group;
                Move(IndexOf(file), IndexOf(group.Children.Last()));
                group.Children.Remove(file);
                file._imp.Group = null;
            }
        }

        /// <summary>Adds each selected converted output to the host's map.</summary>
        public void AddToMap(IEnumerable<DataGridItem> sel)
        {
            foreach (DataGridItem item in sel.Where(CanAddToMap))
            {
                if (!MapAPI.DataManagerFiles.Contains(item.OutputFile))
                    MapAPI.DataManagerFiles.Add(item.OutputFile);
            }
        }

        #endregion

        #region Local data

        /// <summary>
        /// One line a row: its kind ("G" a group, "C" a row of the group before it, "F" a file),
        /// source or group name, output and EPSG code.
        /// </summary>
        public void SaveToLocalData()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LocalDataFile));
            File.WriteAllLines(LocalDataFile, this.Select(i => string.Join("\t",
                i.IsGroup ? "G" : i.IsFileInGroup ? "C" : "F", i.SourceFile, i.OutputFile,
                i.EPSGCode.ToString(CultureInfo.InvariantCulture))));
        }

        public void ReadLocalData()
        {
            if (!File.Exists(LocalDataFile))
                return;
            ItemImp_Group group = null;
            foreach (string[] f in File.ReadAllLines(LocalDataFile).Select(l => l.Split('\t')).Where(f => 4 == f.Length))
            {
                ItemImp imp = "G" == f[0] ? group = new ItemImp_Group(f[1], f[2], IsPointCloud) : new ItemImp(f[1], f[2], IsPointCloud);
                imp.EPSGCode = ushort.Parse(f[3], CultureInfo.InvariantCulture);
                DataGridItem item = new DataGridItem(imp);
                if ("C" == f[0] && null != group)
                {
                    imp.Group = group;
                    group.Children.Add(item);
                }
                Add(item);
            }
            foreach (DataGridItem item in this)
                item.RefreshStatus();
        }

        #endregion

        /// <summary>A converted row outside any group: its output is what Add to Map adds.</summary>
        private static bool CanAddToMap(DataGridItem item)
        {
            return !item.IsFileInGroup && null != item._imp.CreationTime;
        }

        private string DefaultExtension
        {
            get { return IsPointCloud ? ".isd" : ".tif"; }
        }
    }
}
