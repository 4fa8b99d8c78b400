/*
 * Checks DataGridItem rows and groups that run their conversion chains to the end. The cases are
 * point text to an index file or back to text, grouped files merged into one index file, grids
 * written as ASCII or TIFF, and a failed or cancelled chain that leaves no output. Each run starts
 * the chain and polls GetStatusMessage, and the tests also check that the chain's temporary files
 * are gone afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.Gis.Map.PointCloud.UI;
using Xunit;

namespace PointCloud.Tests.UI
{
    public class RowTests
    {
        private readonly string m_dir = TestHost.NewFolder();

        /// <summary>Runs a row's chain as the palette does, polling until it has finished.</summary>
        private static void Run(DataGridItem row)
        {
            // finished counts TaskItemFinished calls. The loop runs until the chain has finished
            // and at least five polls have been made, so the final assertion can catch a chain
            // that reports finishing more than once.
            int finished = 0;
            row.TaskItemFinished = () => finished++;
            row.StartTaskItem();
            for (int polls = 0; finished == 0 || polls < 5; polls++)
            {
                row.GetStatusMessage();
                Thread.Sleep(5);
            }
            Assert.Equal(1, finished);
        }

        private DataGridItem AddRow(DataGridItemList list, string file)
        {
            return list.AddUniqueFiles(new[] { file }).Single();
        }

        [Fact]
        public void Point_text_row_becomes_an_index_file_with_its_code()
        {
            DataGridItemList list = new DataGridItemList(true);
            // 'junk' has no numbers and is dropped; '1 2 3 40' keeps 40 as its fourth value and
            // gets 1 as its fifth.
            DataGridItem row = AddRow(list, TestHost.Write(m_dir, "a.xyz", "1 2 3 40", "junk"));
            row.EPSGCode = 32633;
            Assert.Null(row._imp.CreationTime);
            // The number of files in the temporary folder is counted before the run and must be
            // the same after it.
            int temps = Directory.GetFiles(Path.GetTempPath()).Length;

            Run(row);

            Assert.Equal(new[] { "ISD 32633", "1 2 3 40 1" }, File.ReadAllLines(Path.Combine(m_dir, "a.isd")));
            Assert.Equal(RowHeaderImageStatusType.JobSucceeded, row.RowHeaderImageStatus);
            Assert.NotNull(row._imp.CreationTime);
            Assert.Equal(temps, Directory.GetFiles(Path.GetTempPath()).Length);

            // Pointing the row's output at a .txt file makes the same row write point text with no
            // header line.
            row.OutputFile = Path.Combine(m_dir, "b.txt");
            Run(row);
            Assert.Equal(new[] { "1 2 3 40 1" }, File.ReadAllLines(row.OutputFile));
        }

        [Fact]
        public void Point_cloud_group_merges_its_converted_files()
        {
            DataGridItemList list = new DataGridItemList(true);
            // The row for an index file is first run on its own and keeps the code 4326 in its
            // output header.
            DataGridItem self = AddRow(list, TestHost.Write(m_dir, "a.isd", "ISD 4326", "0 0 1 0 1"));
            Run(self);
            Assert.Equal("ISD 4326", File.ReadLines(self.OutputFile).First());
            self.IsSelected = true;
            AddRow(list, TestHost.Write(m_dir, "b.txt", "1;1;2")).IsSelected = true;
            DataGridItem group = list.CreateGroup();
            group.EPSGCode = 4326;
            int temps = Directory.GetFiles(Path.GetTempPath()).Length;

            // The group writes Group1.isd beside its members, with a's points followed by b's, and
            // a.isd is left in place.
            Run(group);

            Assert.Equal(new[] { "ISD 4326", "0 0 1 0 1", "1 1 2 0 1" }, File.ReadAllLines(Path.Combine(m_dir, "Group1.isd")));
            Assert.True(File.Exists(Path.Combine(m_dir, "a.isd")));

            // With a .xyz output, the group writes the merged points as text without the header.
            group.OutputFile = Path.Combine(m_dir, "Group1.xyz");
            Run(group);
            Assert.Equal(new[] { "0 0 1 0 1", "1 1 2 0 1" }, File.ReadAllLines(group.OutputFile));
            Assert.Equal(temps, Directory.GetFiles(Path.GetTempPath()).Length);
        }

        [Fact]
        public void Grid_row_and_grid_group_make_their_surfaces()
        {
            DataGridItemList list = new DataGridItemList(false);
            DataGridItem row = AddRow(list, TestHost.Write(m_dir, "a.isd", "ISD 0", "0 0 1 0 1", "1 1 3 0 1"));
            // In a list made with false, the default output is a .tif beside the source.
            Assert.Equal(Path.Combine(m_dir, "a.tif"), row.OutputFile);
            List<string> raised = new List<string>();
            row.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            // Changing the output extension raises OutputType.
            row.OutputFile = Path.Combine(m_dir, "a.asc");
            Assert.Contains("OutputType", raised);
            Run(row);
            // The six header lines are skipped. The point at (0,0) with z 1 fills the lower left
            // cell and the point at (1,1) with z 3 fills the upper right cell, so the top row
            // reads '-9999 3' and the bottom row '1 -9999', with -9999 marking empty cells.
            Assert.Equal(new[] { "-9999 3", "1 -9999" }, File.ReadAllLines(row.OutputFile).Skip(6));

            row.IsSelected = true;
            AddRow(list, TestHost.Write(m_dir, "b.isd", "ISD 0", "9 9 9 0 1")).IsSelected = true;
            DataGridItem group = list.CreateGroup();
            Run(group);
            byte[] tiff = File.ReadAllBytes(Path.Combine(m_dir, "Group1.tif"));
            // The file must start with the little-endian TIFF header.
            Assert.Equal(new byte[] { (byte)'I', (byte)'I', 42, 0 }, tiff.Take(4));
            Assert.Equal(RowHeaderImageStatusType.JobSucceeded, group.RowHeaderImageStatus);
        }

        [Fact]
        public void A_failing_row_stops_its_chain_and_a_cancelled_row_leaves_no_output()
        {
            DataGridItemList list = new DataGridItemList(true);
            DataGridItem bad = AddRow(list, TestHost.Write(m_dir, "nz.isd", "ISD 4326", "0 0 1 0 1"));
            bad.OutputFile = Path.Combine(m_dir, "out.isd");
            // The reprojection to code 2193 fails, so the row is marked failed and leaves no
            // output file.
            bad.EPSGCode = 2193;
            Run(bad);
            Assert.Equal(RowHeaderImageStatusType.JobFailed, bad.RowHeaderImageStatus);
            Assert.False(File.Exists(bad.OutputFile));

            string big = Path.Combine(m_dir, "big.xyz");
            File.WriteAllLines(big, Enumerable.Range(0, 300000).Select(i => i + " 1 2"));
            DataGridItem row = AddRow(list, big);
            // The chain is cancelled right after it starts on a large file: the status message is
            // empty, and after a short wait no output remains.
            row.StartTaskItem();
            row.CancelTask();
            Assert.Equal(string.Empty, row.GetStatusMessage());
            Thread.Sleep(200);
            Assert.False(File.Exists(row.OutputFile));
        }
    }
}
