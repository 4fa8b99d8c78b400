using System.Collections.Generic;
using System.Linq;
using Autodesk.Gis.Map.PointCloud.Manager;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    /// <summary>
    /// A group row: its name (kept as the row's source), its output and its children rows,
    /// converted together.
    /// </summary>
    public class ItemImp_Group : ItemImp
    {
        public ItemImp_Group(string name, string output, bool isPointCloud)
            : base(name, output, isPointCloud)
        {
        }

        public List<DataGridItem> Children { get; } = new List<DataGridItem>();

        public override bool IsValid
        {
            get
            {
                return Children.Count > 0 && Children.All(c => c._imp.IsValid) &&
                    !Utility.OutputfileDirectoryInvalid(Output);
            }
        }

        public void UnSelectChildren()
        {
            foreach (DataGridItem child in Children)
                child.IsSelected = false;
        }

        /// <summary>
        /// Point clouds: each child to a temporary index file, then their merge, exported when the
        /// output is point text. Grids: the children merged to a temporary index file, then its
        /// grid.
        /// </summary>
        public override List<GenericTask> BuildTasks()
        {
            List<GenericTask> tasks = new List<GenericTask>();
            if (IsPointCloud)
            {
                List<string> temps = new List<string>();
                foreach (DataGridItem child in Children)
                {
                    string temp = TempFile(".isd");
                    temps.Add(temp);
                    tasks.AddRange(child._imp.BuildPointCloudTasks(temp));
                }
                string merged = IsIndexFile(Output) ? Output : TempFile(".isd");
                tasks.Add(new MergeTask(temps, merged, EPSGCode, true));
                if (merged != Output)
                {
                    tasks.Add(new ExportTask(merged, Output));
                    tasks.Add(new FileCleanupTask(merged));
                }
            }
            else
            {
                string temp = TempFile(".isd");
                tasks.Add(new MergeTask(Children.Select(c => c._imp.Source).ToList(), temp, 0, false));
                tasks.Add(new GridCreateTask(temp, Output, GridParams, true));
                tasks.Add(new FileCleanupTask(temp));
            }
            return tasks;
        }
    }
}
