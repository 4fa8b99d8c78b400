/*
 * Abstract WPF panel base for an AutoCAD palette that lists files in a grid, with a Windows Forms
 * tool strip for adding, grouping and removing them and buttons to run generation and add results
 * to the map. Button states are recomputed from queries on the shared _datumViewList against the
 * grid's selection. Generate runs the selected ungrouped items one at a time: each item's
 * TaskItemFinished callback starts the next, and a one-second DispatcherTimer refreshes the status
 * text while doubling as the IsOnProcessing flag. Derived classes supply the widgets and
 * _datumViewList, and must call InitializeToolStrip and InitializeDataGrid before any handler
 * runs.
 */
using AWM = Autodesk.Windows.ToolPalette;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media;
using Autodesk.Gis.Map.PointCloud.Manager;
using Autodesk.Gis.Map.PointCloud.UI.UserControls;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public abstract class PCGenericControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Host palette, assigned through ParentWindow; Resize, the Visible setter and the roll-up
        /// choice in the cancel dialog use it without a null check, so it must be set before those
        /// run.
        /// </summary>
        private Autodesk.AutoCAD.Windows.PaletteSet _paletteSet;

        /// <summary>
        /// Runs only while a Generate batch is in progress: IsOnProcessing reports its IsEnabled
        /// state, so starting and stopping it is what marks a batch as running or finished.
        /// </summary>
        private DispatcherTimer _generateTimer;

        /// <summary>
        /// Shared list behind the grid and every button-state query; it must be assigned before
        /// InitializeDataGrid, which binds the grid to it.
        /// </summary>
        protected DataGridItemList _datumViewList;

        /// <summary>
        /// Items of the latest Generate batch in run order, replaced on each Generate and kept
        /// afterwards for HighLightUnfinishedItems; null until the first batch.
        /// </summary>
        protected List<DataGridItem> _tasks;
        
        /// <summary>
        /// Index into _tasks of the item now running, or of the one that last ran; -1 before any
        /// batch, which UpdateStatusMessage cannot index.
        /// </summary>
        protected int _curJobIndex = -1;
        
        private bool _visible = true;

        private ImageList imgList;

        /// <summary>
        /// Created by InitializeToolStrip and null until then, while UpdateControlsStatus and the
        /// selection handler dereference them.
        /// </summary>
        protected ToolStripButton btnAddFiles,
            btnCreateGroup,            
            btnRemoveFromGroup,
            btnRemoveFile, 
            btnRemoveGroup,
            btnCancel,
            btnRefresh;

        /// <summary>
        /// Every control need to hook up the load method to load local data.
        /// </summary>
        protected abstract void ReadLocalData();

        /// <summary>
        /// Widgets owned by the derived control; the base only wires their events and sets their
        /// enabled or visible state.
        /// </summary>
        protected abstract ToolStrip WfToolStrip { get; }

        protected abstract BaseDataGrid PcDataGrid { get; }

        protected abstract System.Windows.Controls.Button BtnGenerate { get; }

        protected abstract System.Windows.Controls.Button BtnAddToMap { get; }

        protected abstract TextBlock TbStatusMsg { get; }

        public PCGenericControl()
        {
            // Virtual call from the base constructor: the override runs before the derived
            // constructor body, so it may use derived field initializers but nothing that body
            // sets.
            ReadLocalData();

            _generateTimer = new DispatcherTimer();
            // One-second interval: the status text refreshes about once per second while a batch
            // runs; the timer is not started here.
            _generateTimer.Interval = new TimeSpan(0, 0, 1);
            _generateTimer.Tick += new EventHandler(OnTimedEvent);

            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentDestroyed +=
                new Autodesk.AutoCAD.ApplicationServices.DocumentDestroyedEventHandler(DocumentManager_DocumentDestroyed);
        }

        void DocumentManager_DocumentDestroyed(object sender, 
            Autodesk.AutoCAD.ApplicationServices.DocumentDestroyedEventArgs e)
        {
            // Hides the palette and saves the list via SaveToLocalData only when the document
            // manager reports at most one document; closing one of several documents leaves the
            // panel as it is.
            if ((null != ParentWindow) && 
                ((Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Count) <= 1))
            {
                ParentWindow.Visible = false;
                _datumViewList.SaveToLocalData();
            }
        }

        public void Resize(Autodesk.AutoCAD.Windows.PaletteSet ps)
        {
            if (null == ps)
            {
                return;
            }          
            // Takes the palette's size, then, when docked with DockEnabled exactly Top or exactly
            // Bottom, narrows the width by 16, e.g. 300 becomes 284; a null palette leaves the
            // size untouched.
            this.Width = ps.PaletteSize.Width;
            this.Height = ps.PaletteSize.Height;

            if (ParentWindow.Dock != Autodesk.AutoCAD.Windows.DockSides.None)
            {
                if (Autodesk.AutoCAD.Windows.DockSides.Top == ParentWindow.DockEnabled ||
                    Autodesk.AutoCAD.Windows.DockSides.Bottom == ParentWindow.DockEnabled)
                {
                    this.Width = this.Width - 16;
                }
            }
        }

        private void OnTimedEvent(Object sender, EventArgs e)
        {
            // Any exception, such as from _tasks or _curJobIndex not addressing an item, is
            // discarded so the tick does not escape to the dispatcher as unhandled.
            try
            {
                UpdateStatusMessage();
            }
            catch (Exception)
            {
            }
        }

        protected void InitializeToolStrip()
        {
            imgList = new ImageList();
            // Slices the strip bitmap into 16-by-16 tiles; it must hold at least six, since tiles
            // 0 to 5 are used, and magenta is the transparent color.
            imgList.ImageSize = new System.Drawing.Size(16, 16);
            System.Drawing.Bitmap map = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.pcm_image_list;
            imgList.Images.AddStrip(map);
            imgList.TransparentColor = System.Drawing.Color.Magenta;
            btnAddFiles = new ToolStripButton(
                Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.Addfile, imgList.Images[0],
                    new EventHandler(btnAddFiles_Click));
            btnCreateGroup = new ToolStripButton(
                Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.CreateGroup, imgList.Images[1],
                    new EventHandler(btnCreateGroup_Click));
            btnRemoveFromGroup = new ToolStripButton(
                Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.RemoveFromGroup, imgList.Images[2],
                    new EventHandler(btnRemoveFromGroup_Click));
            btnRemoveFile = new ToolStripButton(
                Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.RemoveFile, imgList.Images[3], 
                    new EventHandler(btnRemoveFile_Click));
            // Reuses tile 3 of Remove File; only one of the two is visible at a time, chosen by
            // the selection handler.
            btnRemoveGroup = new ToolStripButton(
                Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.RemoveGroup, imgList.Images[3],
                    new EventHandler(btnRemoveGroup_Click));
            btnCancel = new ToolStripButton(
                Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.CancelProcessing, imgList.Images[4],
                new EventHandler(btnCancel_Click));
            btnRefresh = new ToolStripButton(
                Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.Refresh, imgList.Images[5],
                new EventHandler(btnRefresh_Click));

            // Add order is the left-to-right order on the strip; the separator splits the editing
            // buttons from Refresh.
            WfToolStrip.Items.Add(btnAddFiles);
            WfToolStrip.Items.Add(btnCreateGroup);
            WfToolStrip.Items.Add(btnRemoveFromGroup);
            WfToolStrip.Items.Add(btnRemoveFile);
            WfToolStrip.Items.Add(btnRemoveGroup);
            WfToolStrip.Items.Add(new ToolStripSeparator());
            WfToolStrip.Items.Add(btnRefresh);

            // Right alignment keeps Cancel at the far end of the strip.
            btnCancel.Alignment = ToolStripItemAlignment.Right;
            WfToolStrip.Items.Add(btnCancel);

            WfToolStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            WfToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            WfToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            WfToolStrip.Renderer = new CustomToolStripSystemRenderer();

            WfToolStrip.Layout += new LayoutEventHandler(WfToolStrip_Layout);
            WfToolStrip.MouseEnter += new EventHandler(WfToolStrip_MouseEnter);

            // Initial state: file removal rather than group removal is offered, and Cancel stays
            // off until UpdateControlsStatus(false) starts a batch.
            btnRemoveGroup.Visible = false;
            btnCancel.Enabled = false;
        }

        private void WfToolStrip_MouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void WfToolStrip_Layout(object sender, LayoutEventArgs e)
        {
            // Toggling AutoSize on and off makes the strip take its preferred size on each layout
            // pass without staying in auto-size mode.
            WfToolStrip.AutoSize = true;
            WfToolStrip.AutoSize = false;
        }

        /// <summary>
        /// Initialize the the data grid, should be invoked at the end of constructor.
        /// </summary>
        protected void InitializeDataGrid()
        {
            // Skipped when the derived control has no grid; otherwise binds both ItemsSource and
            // BaseList to _datumViewList, which later queries rely on, and starts with no
            // selection and both action buttons off.
            if (null != PcDataGrid)
            {
                PcDataGrid.ItemsSource = _datumViewList;
                PcDataGrid.BaseList = _datumViewList;
                PcDataGrid.ParentWindow = ParentWindow;
                PcDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(pcDataGrid_SelectionChanged);
                PcDataGrid.UnSelectAll();
                BtnGenerate.IsEnabled = false;
                BtnAddToMap.IsEnabled = false;
            }
        }

        /// <summary>
        /// Add index files from data manager.
        /// </summary>
        public void AddIndexFileFromDM()
        {
            List<string> indexFileList = new List<string>();
            // GetIndexFileNames fills the list through its ref argument; the whole list is then
            // passed to the grid.
            Autodesk.Gis.Map.PointCloud.MapPCUtil.GetIndexFileNames(ref indexFileList);
            PcDataGrid.AddUniqueFileList(indexFileList);
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            string extensionFilter = string.Empty;

            // The file-dialog filter follows the grid's concrete type; any other grid type gets an
            // empty filter.
            if (PcDataGrid is Autodesk.Gis.Map.PointCloud.UI.UserControls.PointCloudDataGrid)
            { 
                extensionFilter = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.PointCloudSourceFilter;
            }
            else if (PcDataGrid is Autodesk.Gis.Map.PointCloud.UI.UserControls.GridSurfaceDataGrid)
            {
                extensionFilter = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.GridSurfaceSourceFilter;   
            }

            PcDataGrid.OpenDlgAndAddFiles(extensionFilter);
            // Afterwards the selected items' status and the Generate and Add to Map states are
            // recomputed.
            ValifySeletedItems();
        }

        private void btnCreateGroup_Click(object sender, EventArgs e)
        {
            PcDataGrid.CreateGroup();
        }

        private void btnRemoveGroup_Click(object sender, EventArgs e)
        {
            PcDataGrid.RemoveGroup();
        }

        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            PcDataGrid.RemoveFile();
        }

        private void btnRemoveFromGroup_Click(object sender, EventArgs e)
        {
            PcDataGrid.RemoveFromGroup();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ShowCancelConvertionDlg();
        }

        /// <summary>
        /// Framework generate and add to map buttons' states according to items selected.
        /// </summary>
        /// <param name="e"></param>
        private void pcDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // During a batch the selection handler does nothing, so selection changes can't
            // re-enable buttons that UpdateControlsStatus(false) disabled.
            if (IsOnProcessing)
                return;
            // Remove File and Remove Group share one slot: exactly one is visible, as decided by
            // the list for the current selection.
            if (_datumViewList.IsRemoveGroupBtnVisible(PcDataGrid.BaseList.SelectedItems))
            {
                btnRemoveFile.Visible = false;
                btnRemoveGroup.Visible = true;
            }
            else
            {
                btnRemoveGroup.Visible = false;
                btnRemoveFile.Visible = true;

            }
            ResetRemoveFromGroupButton();
            ResetGenerateAndAddButtons();
        }

        /// <summary>
        /// Use the _datumViewList to validify the current selection.
        /// </summary>
        public void ResetGenerateAndAddButtons()
        {
            // BaseList is the same object as _datumViewList once InitializeDataGrid has run, so
            // these queries and the list's own SelectedItems read one selection.
            BtnGenerate.IsEnabled = _datumViewList.IsGenerateEnabled(PcDataGrid.BaseList.SelectedItems);
            BtnAddToMap.IsEnabled = _datumViewList.IsAddToMapEnabled(PcDataGrid.BaseList.SelectedItems);
        }

        public void ResetRemoveFromGroupButton()
        {
            btnRemoveFromGroup.Enabled = _datumViewList.IsRemoveFromGroupBtnEnable(PcDataGrid.BaseList.SelectedItems);
        }

        public void ValifyWholeFrame()
        {
            // Refreshes every item, not just the selection, before recomputing Generate and Add to
            // Map; the remove buttons are left as they are.
            foreach (DataGridItem item in _datumViewList)
            {
                item.RefreshStatus();
            }
            ResetGenerateAndAddButtons();
        }

        public void ValifySeletedItems()
        {
            foreach (DataGridItem item in _datumViewList.SelectedItems)
            {
                item.RefreshStatus();
            }
            ResetGenerateAndAddButtons();
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            ValifyWholeFrame();
        }

        protected void UpdateStatusMessage()
        {              
            // Needs _tasks set and _curJobIndex within it, or the indexing throws; only the timer
            // tick catches that, not the call in StartTaskItem. The text is the resource prefix
            // followed by the item's own message.
            DataGridItem dgi = _tasks[_curJobIndex];
            TbStatusMsg.Text = String.Format(Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.Status) + dgi.GetStatusMessage();            
        }

        /// <summary>
        /// Set the UI components to be Enabled or Disabled depending on the boolean passed in,
        /// which represents if the control should be enbaled or not at the moment being invoked.
        /// </summary>
        /// <param name="isEnabled"></param>
        protected void UpdateControlsStatus(bool isEnabled)
        {
            // Passing true enables Generate and Add to Map whatever the selection, which is why
            // OnTaskItemFinished and CancelProcessing recompute them afterwards.
            BtnAddToMap.IsEnabled = isEnabled;
            BtnGenerate.IsEnabled = isEnabled;

            btnAddFiles.Enabled = isEnabled;
            btnCreateGroup.Enabled = isEnabled;
            btnRemoveGroup.Enabled = isEnabled;
            btnRemoveFromGroup.Enabled = isEnabled;
            btnRemoveFile.Enabled = isEnabled;
            btnCancel.Enabled = !isEnabled; //Cancel button is always in the opposite state to other UI widgets

            btnRefresh.Enabled = isEnabled;

            PcDataGrid.IsEnabled = isEnabled;

            // Disabling starts a batch, so the status line is cleared and shown for the timer to
            // fill; enabling ends it and hides the line.
            if (!isEnabled)            
            {            
                TbStatusMsg.Text = String.Empty;
                TbStatusMsg.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                TbStatusMsg.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        protected void btnGenerate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both guards run before anything changes: an invalid selected item, or a selection
            // that does not allow generation, leaves the panel untouched.
            if (_datumViewList.ContainsInvalidateItem(_datumViewList.SelectedItems))
                return;

            if (!_datumViewList.IsGenerateEnabled(_datumViewList.SelectedItems))
                return;
            
            // filt out items that are already in a group when generate.
            IEnumerable<DataGridItem> dgis =
                from item in _datumViewList.SelectedItems where !item.IsFileInGroup select item;
            // Materialized so the batch keeps a fixed order and membership even if the selection
            // changes during the run.
            _tasks = dgis.ToList();
            if (_tasks.Count == 0)
                return;

            bool bOverwrite = true;
            // Any task whose item already has a CreationTime triggers a single prompt for the
            // whole batch; declining aborts before any state changes.
            bool bNeedOverwritePC = _tasks.Exists(item => (item._imp.CreationTime != null));
            if (bNeedOverwritePC)
            {
                bOverwrite = CanOverwrite();
            }
            if (!bOverwrite)
            {
                return;
            }

            UnSelectItemsInGroup (_tasks);

            UpdateControlsStatus(false);

            // The run always starts at the first task; StartTaskItem(0) also starts the timer and
            // marks every task queued.
            _curJobIndex = 0;
            StartTaskItem(_curJobIndex);
        }

        /// <summary>
        /// Adds each selected converted output to the host's map.
        /// </summary>
        protected void btnAddToMap_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _datumViewList.AddToMap(_datumViewList.SelectedItems);
        }

        /// <summary>
        /// Unselect the children of the group items in the tasks.
        /// </summary>
        /// <param name="tasks"></param>
        private void UnSelectItemsInGroup(List<DataGridItem> tasks)
        {
            if (tasks == null)
                return;

            foreach (DataGridItem item in tasks)
            {
                if (item.IsGroup)
                {
                    var group = item._imp as ItemImp_Group;
                    if (group != null)
                        group.UnSelectChildren();
                }
            }
        }

        protected void StartTaskItem(int curJobIndex)
        {
            if (_tasks == null || _tasks.Count == 0)
                return;

            // Starting the timer is what makes IsOnProcessing true for the whole batch; it stays
            // on across items until the last one finishes or the run is cancelled.
            GenerateTimer.Start();

            // Only the first start marks every task as queued; later starts leave the earlier
            // items' status to the items themselves.
            if (0 == curJobIndex)
                SetStatusForAllJobsInQueue();

            DataGridItem item = _tasks[curJobIndex];
            // The callback is set before the item starts, so that its finish, whenever reported,
            // reaches OnTaskItemFinished and advances the chain.
            item.TaskItemFinished = OnTaskItemFinished;
            item.StartTaskItem();
            // Shows the status at once instead of waiting for the first tick.
            UpdateStatusMessage();
        }

        private void SetStatusForAllJobsInQueue()
        {
            foreach (DataGridItem item in _tasks)
            {
                item.RowHeaderImageStatus = RowHeaderImageStatusType.JobQueued;
            }
        }

        protected void OnTaskItemFinished()
        {
            // Advances while items remain, e.g. with 3 tasks a finish at index 0 starts 1, a
            // finish at 1 starts 2, and a finish at 2 (equal to Count - 1) ends the batch.
            if (_curJobIndex < _tasks.Count - 1)
            {
                _curJobIndex++;
                StartTaskItem(_curJobIndex);
            }
            else
            {
                // Ending the batch: stopping the timer clears IsOnProcessing, the controls come
                // back, and every item's status and both action buttons are recomputed.
                GenerateTimer.Stop();
                UpdateControlsStatus(true);
                ValifyWholeFrame();
            }
        }

        /// <summary>
        /// Prompts a dialog to ask the user if they want to overwrite exsiting point cloud files when the
        /// point cloud files are already been converted. E.g. .pg file.
        /// </summary>
        /// <returns></returns>
        protected bool CanOverwrite()
        {
            bool bOverwrite = false;
            Autodesk.Windows.TaskDialog dialog = Autodesk.Windows.TaskDialog.CreateFromFile(
                new Uri("/Autodesk.Map.PointCloud.UI;component/PointCloudTaskDialogs.xaml", UriKind.RelativeOrAbsolute),
                "PointCloud.OverwriteISD", null);
            int result = dialog.Show();

            // Only result 1002 allows overwriting; 1001 and any other result, such as closing the
            // dialog, keep bOverwrite false.
            switch (result)
            {
                case 1001:
                    bOverwrite = false;
                    break;
                case 1002:
                    bOverwrite = true;
                    break;
            }

            return bOverwrite;
        }

        /// <summary>
        /// Calls to the method if user want to abandon the option of canceling conversion.
        /// </summary>
        public void ShowCancelConvertionDlg()
        {
            // Without a running batch there is nothing to cancel and no dialog appears.
            if (!IsOnProcessing)
                return;

            Autodesk.Windows.TaskDialog dialog = Autodesk.Windows.TaskDialog.CreateFromFile(
                new Uri("/Autodesk.Map.PointCloud.UI;component/PointCloudTaskDialogs.xaml", UriKind.RelativeOrAbsolute),
                "PointCloud.CancelConversion", null);
            int result = dialog.Show();

            // 1001 cancels the batch, 1002 lets it continue, and 1003 rolls the palette up with
            // auto roll-up on while the batch keeps running; other results do nothing.
            switch (result)
            {
                case 1001:
                    CancelProcessing();
                    break;
                case 1002:
                    break;
                case 1003:
                    ParentWindow.AutoRollUp = true;
                    ParentWindow.RolledUp = true;
                    break;
            }
        }

        /// <summary>
        /// Invoke this method to ask user if he or she wants to really exit point cloud manager,
        /// 'cause some task may takes minutes and it's painful for user to cancel all jobs after
        /// waiting so long time.
        /// </summary>
        public bool ShouldQuitMapDialog(string sMainInstruction)
        {
            // With no batch running, quitting is allowed without asking.
            if (!IsOnProcessing)
                return true;

            // so generated task should be canceled before closing document.
            Autodesk.Windows.TaskDialog dialog = Autodesk.Windows.TaskDialog.CreateFromFile(
                new Uri("/Autodesk.Map.PointCloud.UI;component/PointCloudTaskDialogs.xaml", UriKind.RelativeOrAbsolute), "PointCloud.QuitMap", null);

            // A non-empty caller text replaces the dialog's main instruction; null or empty keeps
            // the one from the XAML definition.
            if (!String.IsNullOrEmpty(sMainInstruction))
                dialog.MainInstruction = sMainInstruction;

            Autodesk.Windows.TaskDialogButton notQuit = new Autodesk.Windows.TaskDialogButton();
            notQuit.ButtonId = 1001;
            notQuit.ButtonText = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.QuitMapDialogItem_NotExit;
            dialog.Buttons.Add(notQuit);

            Autodesk.Windows.TaskDialogButton quit = new Autodesk.Windows.TaskDialogButton();
            quit.ButtonId = 1002;
            quit.ButtonText = Autodesk.Gis.Map.PointCloud.UI.Properties.Resources.QuitMapDialogItem_Exit;
            dialog.Buttons.Add(quit);

            int result = dialog.Show();

            // Only 1002 returns true; 1001 and any other result, such as dismissing the dialog,
            // return false.
            switch (result)
            {
                case 1001:
                    return false;
                case 1002://quit the map
                    return true;
                default:
                    return false;
            }
        }

        protected void HighLightUnfinishedItems()
        {
            // Acts only when the run stopped before its last task; then tasks after the current
            // index are selected and the rest deselected, e.g. 5 tasks cancelled at index 1 leave
            // 2, 3 and 4 selected.
            if (null != _tasks &&
                (_curJobIndex < _tasks.Count - 1))
            {
                for (int i = 0; i < _tasks.Count; i++)
                {
                    _tasks[i].IsSelected = i > _curJobIndex;
                    _tasks[i].RefreshStatus();
                }
            }
        }

        /// <summary>
        /// This will stop all execution
        /// </summary>
        public void CancelProcessing()
        {
            // Does nothing without a running batch; otherwise only the item at _curJobIndex is
            // cancelled, since later items have not started.
            if (!IsOnProcessing)
                return;

            // the current executing item the multiple items get interrupted.
            DataGridItem item = _tasks[_curJobIndex];

            item.CancelTask();
            // Stopping the timer clears IsOnProcessing, so the selection handler responds again
            // once the controls return.
            GenerateTimer.Stop();
            UpdateControlsStatus(true);
            // If the cancelation occurs, the point cloud collection won't be saved into database.
            // Even if some pg files are finished converting at the time Generate is clicked
            // The cancelation occurs, so reset the add to button to be false.
            BtnAddToMap.IsEnabled = false;

            item._imp.RowHeaderImageStatus = RowHeaderImageStatusType.Default;
            // Clearing CreationTime means a later Generate no longer counts this item toward the
            // overwrite prompt.
            item._imp.CreationTime = null;

            // This thread is going to wait until the work thread detect the region of the file
            // is occupied, then get the cancel event done, the unfinished data is removed, and
            // after that this thread will be woke up to update its UI state.
            System.Threading.Thread.Sleep(1000);
            // Recomputed after the wait, then HighLightUnfinishedItems selects the tasks that
            // never ran.
            ResetGenerateAndAddButtons();
            HighLightUnfinishedItems();
        }

        public Autodesk.AutoCAD.Windows.PaletteSet ParentWindow
        {
            get { return _paletteSet; }
            set { _paletteSet = value; }
        }

        public bool IsOnProcessing
        {
            get 
            {
                // A batch is running exactly when the timer is enabled; before the constructor
                // creates the timer, this reports false.
                return (null != _generateTimer) ? _generateTimer.IsEnabled : false;
            }
        }

        public DispatcherTimer GenerateTimer
        {
            get { return _generateTimer; }
        }

        /// <summary>
        /// Accessor for the panel visibility.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set 
            {
                // Writes through to ParentWindow only on an actual change; setting the current
                // value again does not touch the palette.
                if (value != _visible)
                {
                    _visible = value;

                    // Change the visibility of acad control bar accordingly
                    ParentWindow.Visible = _visible;
                }
            }
        }
    }
}
