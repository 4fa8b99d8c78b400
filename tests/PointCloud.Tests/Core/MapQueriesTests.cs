/*
 * Checks the MapPCUtil queries against the state set through TestHost.Open and MapAPI: the flags
 * of the active point cloud layer, its stylization data and the index files listed in the data
 * manager. Setting MapAPI.ActivePointCloudLayer to null must raise StyleContextChanged once with
 * noContext set and turn the layer-dependent queries off. Stylization data are read out as copies
 * and written back into the objects that the layer's handles point at.
 */
using System;
using System.Collections.Generic;
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.Constants;
using Autodesk.Gis.Map.PointCloud;
using Xunit;

namespace PointCloud.Tests.Core
{
    public class MapQueriesTests
    {
        [Fact]
        public void Facts_follow_the_active_layer_and_the_data_manager()
        {
            // The layer given here is what the queries read as active; classification is left
            // unset, so HasClassification gives false.
            TestHost.Open(new PointCloudLayer { HasIntensity = true, HasRGB = true, IsByColor = true, ActiveStylization = CloudStylizationType.RGB });
            MapAPI.DataManagerFiles.AddRange(new[] { "/data/a.las", "/data/b.ISD" });
            Assert.False(MapPCUtil.HasClassification());
            Assert.True(MapPCUtil.HasIntensity() && MapPCUtil.HasRGB() && MapPCUtil.IsByColor());
            Assert.False(MapPCUtil.IsPointCloudEx());
            Assert.Equal(StylizationType.eRGB, MapPCUtil.GetActiveStylization());
            Assert.True(MapPCUtil.HasCreateIndex() && MapPCUtil.HasCreateSurface() && MapPCUtil.HasExportPointCloud());
            List<string> files = new List<string>();
            // Only the entry with the ISD extension comes back, and the .las file is left out.
            MapPCUtil.GetIndexFileNames(ref files);
            Assert.Equal(new[] { "/data/b.ISD" }, files);

            var seen = new List<bool>();
            EventHandler<StyleContextArgs> handler = (s, e) => seen.Add(e.noContext);
            // The event belongs to the type, so the handler is removed before the assertions so
            // that it cannot fire in other tests.
            MapPCUtil.StyleContextChanged += handler;
            MapAPI.ActivePointCloudLayer = null;
            MapPCUtil.StyleContextChanged -= handler;
            Assert.Equal(new[] { true }, seen);
            // With no active layer, the flags and the export query give false, and the active
            // stylization is eNone.
            Assert.False(MapPCUtil.HasRGB() || MapPCUtil.HasExportPointCloud());
            Assert.Equal(StylizationType.eNone, MapPCUtil.GetActiveStylization());
        }

        [Fact]
        public unsafe void Stylization_data_are_copies_of_the_layer_and_null_where_absent()
        {
            PointCloudLayer layer = new PointCloudLayer();
            TestHost.Open(layer);
            Stylization elevation = new Stylization(StylizationType.eElevation);
            elevation.AppendRule(new StyleRule());
            // The layer's elevation handle points at elevation's own object, and
            // SetStylizationData later writes into that object.
            layer.ElevationStylization = (IntPtr)elevation.Imp();

            Stylization c = null, e = null, i = null;
            // Only the elevation slot is filled because the layer has no classified or intensity
            // handle; e equals elevation but is a separate copy, as the next edit shows.
            MapPCUtil.GetStylizationData(ref c, ref e, ref i);
            Assert.Null(c);
            Assert.Null(i);
            Assert.True(e.op_Equality(elevation));

            e[0].visible = false;
            Assert.True(elevation[0].visible);
            // Writing e back changes elevation's first rule through the layer handle. The
            // intensity stylization passed in creates no handle where the layer had none, so that
            // handle stays IntPtr.Zero.
            MapPCUtil.SetStylizationData(null, e, new Stylization(StylizationType.eIntensity));
            Assert.False(elevation[0].visible);
            Assert.Equal(IntPtr.Zero, layer.IntensityStylization);
        }
    }
}
