/*
 * Checks DataGridItemList, the row list behind the palette. It covers adding each file once,
 * building and dissolving groups, which buttons a selection enables, saving and reading back the
 * local data file, adding converted outputs to the map, and the Utility path and format checks.
 * xUnit builds a new instance of the class for every test, so each test works in its own fresh
 * folder.
 */
using System.IO;
using System.Linq;
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.PointCloud.UI;
using Xunit;

namespace PointCloud.Tests.UI
{
    public class ListTests
    {
        private readonly string m_dir = TestHost.NewFolder();

        private DataGridItemList ThreeFiles()
        {
            // True makes each output an index file beside its source, such as a.isd for a.xyz;
            // false, as in the grid tests, gives .tif outputs.
            DataGridItemList list = new DataGridItemList(true);
            list.AddUniqueFiles(new[] { "a", "b", "c" }.Select(n => TestHost.Write(m_dir, n + ".xyz", "1 2 3")));
            return list;
        }

        [Fact]
        public void Files_are_added_once_with_their_output_beside_them()
        {
            DataGridItemList list = ThreeFiles();
            string a = Path.Combine(m_dir, "a.xyz");
            // AddUniqueFiles returns only the rows it added: a is already listed, so nothing comes
            // back, and in the next call only the missing file is new.
            Assert.Empty(list.AddUniqueFiles(new[] { a }));
            Assert.Single(list.AddUniqueFiles(new[] { Path.Combine(m_dir, "missing.xyz"), a }));
            Assert.Equal(4, list.Count);
            Assert.Equal(Path.Combine(m_dir, "a.isd"), list[0].OutputFile);
            // A row whose output is an index file has no OutputType.
            Assert.Null(list[0].OutputType);
            // The row for the missing file is marked Invalid, and that also turns Generate off for
            // the whole list.
            Assert.Equal(RowHeaderImageStatusType.Invalid, list[3].RowHeaderImageStatus);
            Assert.True(list.ContainsInvalidateItem(list));
            Assert.False(list.IsGenerateEnabled(list));
        }

        [Fact]
        public void Groups_are_made_ungrouped_and_removed_and_the_buttons_follow()
        {
            DataGridItemList list = ThreeFiles();
            list[0].IsSelected = list[2].IsSelected = true;
            // The new group row comes first with its members a and c after it, and the unselected
            // b follows.
            DataGridItem group = list.CreateGroup();
            Assert.Equal(new[] { "Group1", "a.xyz", "c.xyz", "b.xyz" }, list.Select(i => Path.GetFileName(i.SourceFile)));
            Assert.True(list[1].IsFileInGroup && list[2].IsFileInGroup && !list[3].IsFileInGroup);

            list[1].IsSelected = list[2].IsSelected = false;
            group.IsSelected = true;
            // With only the group selected, the group can be removed or generated but no file can
            // be taken out of it. Add to Map stays off because no output exists yet.
            Assert.True(list.IsRemoveGroupBtnVisible(list.SelectedItems));
            Assert.False(list.IsRemoveFromGroupBtnEnable(list.SelectedItems));
            Assert.True(list.IsGenerateEnabled(list.SelectedItems));
            Assert.False(list.IsAddToMapEnabled(list.SelectedItems));

            group.IsSelected = false;
            list[1].IsSelected = true;
            // With a member selected, the button for taking it out of the group turns on and
            // Generate turns off.
            Assert.True(list.IsRemoveFromGroupBtnEnable(list.SelectedItems));
            Assert.False(list.IsGenerateEnabled(list.SelectedItems));
            string raised = string.Empty;
            list[1].PropertyChanged += (sender, e) => raised += e.PropertyName + " ";
            // a leaves the group, raising IsFileInGroup and Level, and moves below c, the group's
            // remaining member.
            list.RemoveFromGroup();
            Assert.Contains("IsFileInGroup Level", raised);
            Assert.Equal(new[] { "Group1", "c.xyz", "a.xyz", "b.xyz" }, list.Select(i => Path.GetFileName(i.SourceFile)));
            Assert.False(list[2].IsFileInGroup);

            list[2].IsSelected = false;
            group.IsSelected = true;
            // Removing the group also removes its remaining member c, while a, which is no longer
            // a member, stays.
            list.RemoveGroup();
            Assert.Equal(new[] { "a.xyz", "b.xyz" }, list.Select(i => Path.GetFileName(i.SourceFile)));
            list[0].IsSelected = true;
            list.RemoveFile();
            Assert.Equal("b.xyz", Path.GetFileName(list.Single().SourceFile));
        }

        [Fact]
        public void Local_data_is_saved_and_read_back()
        {
            DataGridItemList list = ThreeFiles();
            list[1].IsSelected = list[2].IsSelected = true;
            list.CreateGroup().EPSGCode = 3857;
            // The subfolder does not exist yet, so the save must create it for the read back to
            // succeed.
            list.LocalDataFile = Path.Combine(m_dir, "saved", "pc.txt");
            list.SaveToLocalData();

            DataGridItemList read = new DataGridItemList(true) { LocalDataFile = list.LocalDataFile };
            read.ReadLocalData();
            // Each row's files, code and group flags must match after the save and read.
            Assert.Equal(list.Select(i => i.SourceFile + i.OutputFile + i.EPSGCode + i.IsGroup + i.IsFileInGroup),
                read.Select(i => i.SourceFile + i.OutputFile + i.EPSGCode + i.IsGroup + i.IsFileInGroup));
            // Row 1 is the group made from b and c, and it must come back with both children.
            Assert.Equal(2, ((ItemImp_Group)read[1]._imp).Children.Count);
        }

        [Fact]
        public void Converted_outputs_are_added_to_the_map()
        {
            // Opens a document with no active point cloud layer.
            TestHost.Open(null);
            DataGridItemList list = ThreeFiles();
            // Only b gets an output that exists; after RefreshStatus its row counts as converted.
            File.WriteAllText(list[1].OutputFile, "ISD 0");
            list[1].RefreshStatus();
            Assert.True(list.IsAddToMapEnabled(list));
            // Adding twice puts b's output into the data manager once, and a and c, which have no
            // outputs, are never added.
            list.AddToMap(list);
            list.AddToMap(list);
            Assert.Equal(new[] { list[1].OutputFile }, MapAPI.DataManagerFiles);
        }

        [Fact]
        public void Utility_checks_output_folder_and_format()
        {
            // A path is valid only when its folder exists and it names a file; a missing folder, a
            // trailing separator and null are all invalid.
            Assert.False(Utility.OutputfileDirectoryInvalid(Path.Combine(m_dir, "out.isd")));
            Assert.True(Utility.OutputfileDirectoryInvalid(Path.Combine(m_dir, "nofolder", "out.isd")));
            Assert.True(Utility.OutputfileDirectoryInvalid(m_dir + Path.DirectorySeparatorChar));
            Assert.True(Utility.OutputfileDirectoryInvalid(null));
            // Only the pattern part after each '|' counts. Extensions match in either case, and
            // ';' separates patterns within a part, so '*.ASC2' accepts out.asc2. A filter with no
            // pattern part accepts nothing.
            const string filter = "GeoTIFF (*.tif)|*.tif|ESRI ASCII Grid (*.asc)|*.asc;*.ASC2";
            Assert.True(Utility.CheckForValidFormat("x/out.ASC", filter));
            Assert.True(Utility.CheckForValidFormat("out.asc2", filter));
            Assert.False(Utility.CheckForValidFormat("out.isd", filter));
            Assert.False(Utility.CheckForValidFormat("out.tif", "GeoTIFF (*.tif)"));
        }
    }
}
