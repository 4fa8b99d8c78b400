using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.Gis.Map.PointCloud.UI.UserControls
{
    /// <summary>
    /// The palettes' grid: keeps its rows' IsSelected in step with its selection and forwards the
    /// list operations to its rows.
    /// </summary>
    public class BaseDataGrid : DataGrid
    {
        public DataGridItemList BaseList { get; set; }

        public PaletteSet ParentWindow { get; set; }

        /// <summary>The rows learn the selection before the palette hears of it.</summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            foreach (DataGridItem item in e.RemovedItems)
                item.IsSelected = false;
            foreach (DataGridItem item in e.AddedItems)
                item.IsSelected = true;
            base.OnSelectionChanged(e);
        }

        public void UnSelectAll()
        {
            UnselectAll();
            foreach (DataGridItem item in BaseList)
                item.IsSelected = false;
        }

        public void AddUniqueFileList(List<string> files)
        {
            Select(BaseList.AddUniqueFiles(files));
        }

        /// <summary>Adds the files picked in an open dialog and selects their rows.</summary>
        public void OpenDlgAndAddFiles(string filter)
        {
            using (new PaletteSetRollUpOverride(ParentWindow))
            {
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.Multiselect = true;
                dialog.CheckFileExists = true;
                dialog.Filter = filter;
                if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
                    Select(BaseList.AddUniqueFiles(dialog.FileNames));
            }
        }

        public void CreateGroup()
        {
            DataGridItem group = BaseList.CreateGroup();
            if (null != group)
                Select(new List<DataGridItem> { group });
        }

        public void RemoveGroup()
        {
            BaseList.RemoveGroup();
        }

        public void RemoveFile()
        {
            BaseList.RemoveFile();
        }

        public void RemoveFromGroup()
        {
            BaseList.RemoveFromGroup();
        }

        /// <summary>Asks the palette that holds this grid to reset its Generate and Add to Map buttons.</summary>
        public void ResetGenerateAndAddButtons()
        {
            DependencyObject parent = this;
            while (null != parent && !(parent is PCGenericControl))
                parent = VisualTreeHelper.GetParent(parent);
            (parent as PCGenericControl)?.ResetGenerateAndAddButtons();
        }

        private void Select(List<DataGridItem> items)
        {
            UnSelectAll();
            foreach (DataGridItem item in items)
                SelectedItems.Add(item);
        }
    }
}
