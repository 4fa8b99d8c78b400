/*
 * Checks each GenericTask subclass from end to end. The tasks cover point text formatting, import
 * and export, coordinate system assignment and reprojection, copy, point deletion, merge, cleanup
 * and grid creation. Run drives a task as the palette does: it subscribes to TaskFinished before
 * Do, polls GetStatusMessage until that event fires, reads the message once more and returns
 * GetResultCode. Isd writes each index file as an 'ISD <code>' header followed by the given point
 * lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.AutoCAD.Utilities.PointCloud;
using Autodesk.Gis.Map.PointCloud.Manager;
using Autodesk.Gis.Map.PointCloud.UI;
using Xunit;

namespace PointCloud.Tests.UI
{
    public class TaskTests
    {
        private readonly string m_dir = TestHost.NewFolder();

        /// <summary>Runs a task as the palette does: Do, then poll the status until TaskFinished.</summary>
        internal static ErrCode Run(GenericTask task, out string status)
        {
            bool finished = false;
            // The handler is added before Do so that a task which finishes quickly cannot be
            // missed.
            task.TaskFinished += () => finished = true;
            Assert.Equal(ErrCode.Success, task.Do());
            do
            {
                status = task.GetStatusMessage();
                Thread.Sleep(5);
            }
            while (!finished);
            // The poll that saw the end may have read the progress just before it was complete.
            status = task.GetStatusMessage();
            return task.GetResultCode();
        }

        private static void Succeeds(GenericTask task)
        {
            string status;
            Assert.Equal(ErrCode.Success, Run(task, out status));
        }

        private string Isd(string name, int epsg, params string[] points)
        {
            return TestHost.Write(m_dir, name, new[] { "ISD " + epsg }.Concat(points).ToArray());
        }

        private string PathOf(string name)
        {
            return Path.Combine(m_dir, name);
        }

        [Fact]
        public void Text_tasks_format_import_and_export_points()
        {
            string status;
            // The 'x y z' header is dropped, the comma-separated point gets 0 and 1 as its last
            // two values, and the final status reads 100.00%.
            Assert.Equal(ErrCode.Success, Run(new XYZFileFormatterTask(TestHost.Write(m_dir, "a.xyz", "x y z", "1,2,3"), PathOf("a.txt")), out status));
            Assert.Equal("Importing... 100.00%", status);
            Assert.Equal(new[] { "1 2 3 0 1" }, File.ReadAllLines(PathOf("a.txt")));

            // ImportTask puts the given code in the header above the point lines.
            Succeeds(new ImportTask(PathOf("a.txt"), PathOf("a.isd"), 32633));
            Assert.Equal(new[] { "ISD 32633", "1 2 3 0 1" }, File.ReadAllLines(PathOf("a.isd")));

            // ExportTask writes the points back out without the header.
            Succeeds(new ExportTask(Isd("b.isd", 4326, "4 5 6 7 2"), PathOf("b.xyz")));
            Assert.Equal(new[] { "4 5 6 7 2" }, File.ReadAllLines(PathOf("b.xyz")));
        }

        [Fact]
        public void Coordinate_system_tasks_assign_and_reproject()
        {
            string isd = Isd("a.isd", 0, "0 0 1 0 1");
            Succeeds(new CoorSysAssignerTask(isd, 4326));
            Assert.Equal("ISD 4326", File.ReadLines(isd).First());

            // The point (0,0), reprojected to code 32631, must have an x value starting with
            // 166021.44.
            Succeeds(new CoorSysReprojectorTask(isd, PathOf("b.isd"), 32631));
            string[] b = File.ReadAllLines(PathOf("b.isd"));
            Assert.Equal("ISD 32631", b[0]);
            Assert.StartsWith("166021.44", b[1]);
        }

        [Fact]
        public void File_tasks_copy_merge_delete_points_and_clean_up()
        {
            string a = Isd("a.isd", 32633, "0 0 1 0 1", "5 5 5 0 2"), b = Isd("b.isd", 4326, "9 9 9 0 1");
            Succeeds(new CopyTask(a, PathOf("copy.isd")));
            Assert.Equal(File.ReadAllBytes(a), File.ReadAllBytes(PathOf("copy.isd")));

            // The box from 4 to 6 on each axis contains only the point 5 5 5, which is removed in
            // place.
            Succeeds(new PointDeleteTask(PathOf("copy.isd"), new List<SelectionDef> { new SelectionDef(4, 4, 4, 6, 6, 6) }));
            Assert.Equal(new[] { "ISD 32633", "0 0 1 0 1" }, File.ReadAllLines(PathOf("copy.isd")));

            // The missing file is skipped. With code 0, the output takes the first input's code,
            // 32633, instead of b's 4326, and after the merge a and b no longer exist.
            Succeeds(new MergeTask(new List<string> { a, PathOf("missing.isd"), b }, PathOf("m.isd"), 0, true));
            Assert.Equal(new[] { "ISD 32633", "0 0 1 0 1", "5 5 5 0 2", "9 9 9 0 1" }, File.ReadAllLines(PathOf("m.isd")));
            Assert.False(File.Exists(a) || File.Exists(b));

            Succeeds(new FileCleanupTask(PathOf("m.isd")));
            Assert.False(File.Exists(PathOf("m.isd")));
        }

        [Fact]
        public void Grid_task_grids_the_points_in_metres()
        {
            // The points at (0,0) with z 1 and z 3, at (2,0) with z 10 and at (0.5,1) with z 5,
            // with cell size 1, give three columns and two rows whose lower edge is at y -1.
            string isd = Isd("g.isd", 0, "0 0 1 0 1", "0 0 3 0 1", "2 0 10 0 1", "0.5 1 5 0 1");
            GridCreateParams gp = new GridCreateParams { Units = CellUnits.Meters };
            Succeeds(new GridCreateTask(isd, PathOf("g.asc"), gp, false));
            // The two points sharing the cell at (0,0) give 2, the mean of 1 and 3, and the middle
            // cell between them and (2,0) stays empty.
            Assert.Equal(new[] { "ncols 3", "nrows 2", "xllcorner 0", "yllcorner -1", "cellsize 1", "NODATA_value -9999", "5 -9999 -9999", "2 -9999 10" },
                File.ReadAllLines(PathOf("g.asc")));

            gp.FillGaps = true;
            gp.Interpolation = InterpolationMethod.Maximum;
            Succeeds(new GridCreateTask(isd, PathOf("g2.asc"), gp, false));
            // With Maximum, the shared cell gives 3, and FillGaps gives the empty middle cell of
            // the bottom row a value, 6.013145, between its neighbours 3 and 10.
            Assert.Equal("3 6.013145 10", File.ReadAllLines(PathOf("g2.asc"))[7]);
        }
    }
}
