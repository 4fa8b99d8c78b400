/*
 * Checks that PointCloudApplication.Initialize installs a quit callback whose ShouldQuitMap
 * answers true, so MapAPI.BeginQuit goes ahead.
 */
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.PointCloud.UI;
using Xunit;

namespace PointCloud.Tests.UI
{
    public class StartTests
    {
        [Fact]
        public void Initialize_installs_the_quit_callback_that_the_host_asks()
        {
            new PointCloudApplication().Initialize();
            Assert.True(new PointCloudApplication().ShouldQuitMap());
            Assert.True(MapAPI.BeginQuit());
        }
    }
}
