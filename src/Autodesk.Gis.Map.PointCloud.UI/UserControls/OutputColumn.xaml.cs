/*
 * Provides the output-path column of the processing grid. Each row's path can be picked through a
 * save dialog or typed into a text box, and both routes go through the same check. A path without
 * an extension gets a default one for the row's type. The path must then differ from the current
 * one, sit in a valid folder and match the row's file filter before it is stored. Storing a path
 * resets the row's status and the grid's buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Gis.Map.PointCloud.Manager;
using Microsoft.Windows.Controls;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;

namespace Autodesk.Gis.Map.PointCloud.UI.UserControls
{
    /// <summary>
    /// Interaction logic for OutputColumn.xaml
    /// </summary>
    public partial class OutputColumn : Microsoft.Windows.Controls.DataGridTemplateColumn
    {
        public OutputColumn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens a save dialog for the clicked row's output path and stores the chosen path only if
        /// it validates.
        /// </summary>
        private void btnSelectOutputPath(object sender, RoutedEventArgs e)
        {
            BaseDataGrid dg = DataGridOwner as BaseDataGrid;
            // The row whose button was clicked, which need not be the grid's current row.
            DataGridItem selectedItem = ((FrameworkElement)sender).DataContext as DataGridItem;
            string filter = GetOutputFilter(selectedItem);
            // The owning grid's ParentWindow palette is kept from auto rolling up while the dialog
            // is open and is left unrolled afterwards.
            using (new PaletteSetRollUpOverride(dg.ParentWindow))
            {

                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.CheckPathExists = true;
                dialog.RestoreDirectory = false;
                try
                {
                    // Seeds the dialog from the current output path; if these calls throw, the
                    // dialog keeps its defaults.
                    dialog.FileName = System.IO.Path.GetFileNameWithoutExtension(selectedItem.OutputFile);
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(selectedItem.OutputFile);
                }
                catch (System.Exception)
                { }

                if (!selectedItem.IsPointCloud)
                {
                    // FilterIndex is 1-based; grid rows start on the first filter for PNM output
                    // and on the second otherwise.
                    dialog.FilterIndex = GetFilterIndexForGridOutput(selectedItem);
                }
                dialog.AddExtension = true;
                dialog.Filter = filter;

                if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
                {
                    string path = dialog.FileName;
                    if (ValidateOutputfileAndSetIt(path, selectedItem))
                    {
                        selectedItem.ResetStatus();
                        dg.ResetGenerateAndAddButtons();
                    }
                }
            }
        }

        /// <summary>
        /// Returns 1 for a null row, a point-cloud row or a PNM grid, and 2 otherwise. A null
        /// OutputType compares unequal to PNM, so it gets 2.
        /// </summary>
        private static int GetFilterIndexForGridOutput(DataGridItem selectedItem)
        {
            if (selectedItem == null || selectedItem.IsPointCloud)
            {
                return 1;
            }

            if (selectedItem.OutputType == FileType.PNM && selectedItem.OutputType.HasValue)
            {
                return 1;
            }
            return 2;
        }

        private void TextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            // Acts only when the box becomes hidden and its text differs from the row's path. Text
            // that fails validation is not saved, and the row keeps its old path.
            if (!(bool)e.NewValue)
            {
                DataGridItem selectedItem = textbox.DataContext as DataGridItem;
                if (selectedItem != null && textbox.Text != selectedItem.OutputFile)
                {
                    if (ValidateOutputfileAndSetIt(textbox.Text, selectedItem))
                    {
                        selectedItem.ResetStatus();
                        BaseDataGrid dg = DataGridOwner as BaseDataGrid;
                        dg.ResetGenerateAndAddButtons();
                    }
                }
            }
        }

        private bool ValidateOutputfileAndSetIt(string path, DataGridItem selectedItem)
        {
            bool bResult = false;
            // Errors from the extension check are dropped, and the path goes on unchanged to
            // validation.
            try
            {
                // Adds a default extension only when the path has none: .isd for point clouds,
                // .asc for XYZ grids and .tif for PNM or any other grid. For example, surface on
                // an XYZ row becomes surface.asc.
                if (string.IsNullOrEmpty(System.IO.Path.GetExtension(path)))
                {
                    string ext = string.Empty;
                    if (selectedItem.IsPointCloud)
                    {
                        ext = ".isd";
                    }
                    else
                    {
                        if (selectedItem.OutputType == FileType.PNM && selectedItem.OutputType.HasValue)
                        {
                            ext = ".tif";
                        }
                        else if (selectedItem.OutputType == FileType.XYZ && selectedItem.OutputType.HasValue)
                        {
                            ext = ".asc";
                        }
                        else
                        {
                            ext = ".tif";
                        }
                    }
                    path += ext;
                }
            }
            catch (System.Exception)
            { }

            if (IsValidOutput(path, selectedItem))
            {
                selectedItem.OutputFile = path;
                bResult = true;
            }
            return bResult;
        }

        private static bool IsValidOutput(string path, DataGridItem selectedItem)
        {
            string filter = GetOutputFilter(selectedItem);

            // All three conditions must hold, so re-entering the current path returns false and
            // the row's status isn't reset.
            if (selectedItem.OutputFile != path &&
               !Utility.OutputfileDirectoryInvalid(path) &&
                Utility.CheckForValidFormat(path, filter))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the resource filter by row kind, point cloud or grid surface; a null row yields an
        /// empty string.
        /// </summary>
        private static string GetOutputFilter(DataGridItem selectedItem)
        {
            if (selectedItem == null)
                return string.Empty;

            string strFilter = string.Empty;
            if (selectedItem.IsPointCloud)
            {
                strFilter = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.PointCloudOutputFilter;
            }
            else
            {
                strFilter = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.GridSurfaceOutputFilter;
            }
            return strFilter;
        }



    }
}
