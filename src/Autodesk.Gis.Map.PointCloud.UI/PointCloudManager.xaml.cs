/*
 * Hosts the point cloud palette page on the shared PCGenericControl base. The constructor keeps
 * the palette set, builds the markup, then sets up the tool strip and the data grid. The overrides
 * give the base this page's tool strip, grid, buttons and status text. ReadLocalData fills a row
 * list made with the flag true.
 */
using System.Windows.Controls;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using Autodesk.Gis.Map.PointCloud.UI.UserControls;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public partial class PointCloudManager : PCGenericControl
    {
        /// <summary>The palette set is given first: the grid's dialogs are opened over it.</summary>
        public PointCloudManager(PaletteSet parentWindow)
        {
            ParentWindow = parentWindow;
            // InitializeComponent assigns the fields that the overrides return, so it must precede
            // the set-up calls; before it those fields are null.
            InitializeComponent();
            InitializeToolStrip();
            InitializeDataGrid();
        }

        /// <summary>Runs from the base constructor, before this one.</summary>
        protected override void ReadLocalData()
        {
            // This runs before the constructor body, so only the list may be touched; ParentWindow
            // and the markup fields are unset.
            _datumViewList = new DataGridItemList(true);
            _datumViewList.ReadLocalData();
        }

        protected override ToolStrip WfToolStrip
        {
            get { return toolStrip; }
        }

        protected override BaseDataGrid PcDataGrid
        {
            get { return dataGrid; }
        }

        protected override System.Windows.Controls.Button BtnGenerate
        {
            get { return btnGenerate; }
        }

        protected override System.Windows.Controls.Button BtnAddToMap
        {
            get { return btnAddToMap; }
        }

        protected override TextBlock TbStatusMsg
        {
            get { return tbStatusMsg; }
        }
    }
}
