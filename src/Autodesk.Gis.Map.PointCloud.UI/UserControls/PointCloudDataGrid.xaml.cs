/*
 * The point cloud table: a BaseDataGrid laid out entirely by its markup.
 */
namespace Autodesk.Gis.Map.PointCloud.UI.UserControls
{
    public partial class PointCloudDataGrid : BaseDataGrid
    {
        public PointCloudDataGrid()
        {
            InitializeComponent();
        }
    }
}
