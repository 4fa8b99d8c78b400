/*
 * The grid surface table: a BaseDataGrid laid out entirely by its markup.
 */
namespace Autodesk.Gis.Map.PointCloud.UI.UserControls
{
    public partial class GridSurfaceDataGrid : BaseDataGrid
    {
        public GridSurfaceDataGrid()
        {
            InitializeComponent();
        }
    }
}
