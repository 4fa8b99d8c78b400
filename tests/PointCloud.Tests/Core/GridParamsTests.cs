/*
 * Checks the value behaviour of the grid and datum parameter classes. It covers the defaults a new
 * object starts with, copy constructors and op_Assign that take the source's current values so
 * later edits on the source do not reach them, and Dispose that can be called twice. It also
 * checks that a datum's GridParams getter hands out a copy, so edits reach the datum only when the
 * object is assigned back through the setter.
 */
using Autodesk.Gis.Map.PointCloud.Manager;
using Xunit;

namespace PointCloud.Tests.Core
{
    public class GridParamsTests
    {
        [Fact]
        public void Grid_params_have_native_defaults_and_copy_deeply()
        {
            // A fresh object starts as a GeoTIFF grid in metres with cell size 1 and no gap
            // filling.
            GridCreateParams gp = new GridCreateParams();
            Assert.Equal(FileType.GeoTIFF, gp.Type);
            Assert.Equal(CellUnits.Meters, gp.Units);
            Assert.Equal(1.0, gp.CellSize);
            Assert.False(gp.FillGaps);

            gp.Type = FileType.XYZ;
            gp.Units = CellUnits.USSurveyFeet;
            gp.Interpolation = InterpolationMethod.Maximum;
            gp.FillGaps = true;
            // The copy is taken while FillGaps is true, so clearing it on gp right after must
            // leave the copy's FillGaps true.
            GridCreateParams copy = new GridCreateParams(gp);
            gp.FillGaps = false;

            Assert.Equal(FileType.ESRIASC, copy.Type);
            Assert.Equal(CellUnits.USSurveyFeet, copy.Units);
            Assert.Equal(InterpolationMethod.Maximum, copy.Interpolation);
            Assert.True(copy.FillGaps);
            // op_Assign returns its target holding gp's present values, so FillGaps is now false.
            Assert.False(new GridCreateParams().op_Assign(gp).FillGaps);
            // Disposing twice must not throw.
            copy.Dispose();
            copy.Dispose();
        }

        [Fact]
        public void Datums_copy_their_values_and_give_null_past_the_sources()
        {
            PointCloud_Datum pc = new PointCloud_Datum { EPSGCode = 32633 };
            // The copy keeps 32633 after the source is changed to 4326, while op_Assign below
            // takes the new 4326.
            PointCloud_Datum pcCopy = new PointCloud_Datum(pc);
            pc.EPSGCode = 4326;
            Assert.Equal(32633, pcCopy.EPSGCode);
            Assert.Equal(4326, new PointCloud_Datum().op_Assign(pc).EPSGCode);
            // No source file was ever added, so each source query meets the empty case: a count of
            // 0, null at index 0, false on removal and an empty group name.
            Assert.Equal(0u, pcCopy.SourceFileCount());
            Assert.Null(pcCopy[0]);
            Assert.False(pcCopy.RemoveSourceFile(0));
            Assert.Equal(string.Empty, pcCopy.GroupName);
            pcCopy.Dispose();
            pcCopy.Dispose();

            GridSurface_Datum gs = new GridSurface_Datum();
            // GridParams returns a copy, so changing its Type leaves the datum at GeoTIFF until gp
            // is assigned back through the setter.
            GridCreateParams gp = gs.GridParams;
            gp.Type = FileType.ESRIASC;
            Assert.Equal(FileType.GeoTIFF, gs.GridParams.Type);
            gs.GridParams = gp;
            // The copy is taken before gs is disposed twice and still reports ESRIASC afterwards,
            // so it holds its own parameters.
            GridSurface_Datum gsCopy = new GridSurface_Datum(gs);
            gs.Dispose();
            gs.Dispose();
            Assert.Equal(FileType.ESRIASC, gsCopy.GridParams.Type);
            Assert.Equal(string.Empty, gsCopy.OutputFile);
        }
    }
}
