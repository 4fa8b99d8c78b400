/*
 * Checks the background workers XYZFileFormatter, CoorSysAssigner and CoorSysReprojector. A call
 * with async true returns WorkerResult.Success at once, and the test polls Finished before reading
 * Result and Progress. With async false, the call's own return value is the outcome. Cancelling a
 * running worker makes it fail and deletes its partial output.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.Gis.Map.PointCloud;
using Xunit;

namespace PointCloud.Tests.Core
{
    public class WorkerTests
    {
        /// <summary>
        /// Polls every 10 ms until the worker reports that it has finished.
        /// </summary>
        private static void Wait(System.Func<bool> finished)
        {
            while (!finished())
                Thread.Sleep(10);
        }

        [Fact]
        public void Formatter_turns_point_text_into_canonical_text_in_the_background()
        {
            string dir = TestHost.NewFolder();
            // The header line has no numbers and is dropped, as is '1 2', which has only two
            // values; commas, tabs and semicolons all separate values. Missing fourth and fifth
            // values become 0 and 1, so '1.5,2,3' gives '1.5 2 3 0 1'.
            string src = TestHost.Write(dir, "in.xyz", "X,Y,Z", "1.5,2,3", "4\t5\t6\t70", "7;8;9;10;2", "1 2");
            using (XYZFileFormatter formatter = new XYZFileFormatter())
            {
                Assert.Equal(WorkerResult.Success, formatter.Format(src, Path.Combine(dir, "out.txt"), true));
                Wait(formatter.Finished);
                // A worker that has completed gives Result 0 and Progress 100.
                Assert.Equal(0, formatter.Result());
                Assert.Equal(100, formatter.Progress());
            }
            Assert.Equal(new[] { "1.5 2 3 0 1", "4 5 6 70 1", "7 8 9 10 2" }, File.ReadAllLines(Path.Combine(dir, "out.txt")));
        }

        [Fact]
        public void Assigner_rewrites_the_code_of_an_index_file_and_refuses_other_files()
        {
            string dir = TestHost.NewFolder();
            string isd = TestHost.Write(dir, "a.isd", "ISD 0", "1 2 3 0 1");
            using (CoorSysAssigner assigner = new CoorSysAssigner())
            {
                // With a synchronous call, the header code is rewritten in place and the point
                // lines are kept.
                Assert.Equal(WorkerResult.Success, assigner.Assign(isd, 32633, false));
                Assert.Equal(new[] { "ISD 32633", "1 2 3 0 1" }, File.ReadAllLines(isd));
                // A file without the ISD header and a file that does not exist both fail.
                Assert.Equal(WorkerResult.Failure, assigner.Assign(TestHost.Write(dir, "b.txt", "1 2 3"), 4326, false));
                Assert.Equal(WorkerResult.Failure, assigner.Assign(Path.Combine(dir, "missing.isd"), 4326, false));
            }
        }

        [Fact]
        public void Reprojector_transforms_x_and_y_and_fails_on_codes_it_cannot_build()
        {
            string dir = TestHost.NewFolder();
            string src = TestHost.Write(dir, "geo.isd", "ISD 4326", "10 0 5 7 2");
            string dest = Path.Combine(dir, "merc.isd");
            using (CoorSysReprojector reprojector = new CoorSysReprojector())
            {
                // x 10 is expected to become about 1113194.9 and y 0 to stay 0, while the last
                // three values pass through unchanged.
                Assert.Equal(WorkerResult.Success, reprojector.Reproject(src, dest, 3857, true));
                Wait(reprojector.Finished);
                Assert.Equal(WorkerResult.Success, reprojector.Result());
                string[] lines = File.ReadAllLines(dest);
                Assert.Equal("ISD 3857", lines[0]);
                double[] p = lines[1].Split(' ').Select(s => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal(1113194.9, p[0], 1);
                Assert.Equal(0, p[1], 3);
                Assert.Equal(new double[] { 5, 7, 2 }, p.Skip(2));

                // A reprojection to code 2193 fails and leaves no output file, and a source whose
                // code is 0 fails as well.
                Assert.Equal(WorkerResult.Failure, reprojector.Reproject(src, Path.Combine(dir, "x.isd"), 2193, false));
                Assert.Equal(WorkerResult.Failure, reprojector.Reproject(TestHost.Write(dir, "none.isd", "ISD 0", "1 2 3 0 1"), Path.Combine(dir, "y.isd"), 4326, false));
                Assert.False(File.Exists(Path.Combine(dir, "x.isd")));
            }
        }

        [Fact]
        public void Cancelling_a_worker_fails_it_and_removes_its_output()
        {
            string dir = TestHost.NewFolder();
            string src = Path.Combine(dir, "big.xyz");
            // 400000 lines keep the formatter busy long enough for Cancel to reach it while it is
            // still running.
            File.WriteAllLines(src, Enumerable.Range(0, 400000).Select(i => i + " " + i + " 1"));
            string dest = Path.Combine(dir, "big.txt");
            XYZFileFormatter formatter = new XYZFileFormatter();
            formatter.Format(src, dest, true);
            Assert.True(formatter.Cancel());
            Wait(formatter.Finished);
            // A cancelled worker gives Result 1 rather than the 0 of a completed one, and its
            // output is deleted.
            Assert.Equal(1, formatter.Result());
            Assert.False(File.Exists(dest));
            // After Dispose, Finished still answers, and it reports true.
            formatter.Dispose();
            Assert.True(formatter.Finished());
        }
    }
}
