/*
 * Checks that MapAPI.BeginQuit follows the callback installed with MapBeginQuit: with none
 * installed it quits, and otherwise it returns whatever ShouldQuitMap answers at that moment.
 */
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.PointCloud;
using Xunit;

namespace PointCloud.Tests.Core
{
    public class QuitHookTests
    {
        private class Answer : IBeginQuitCallBack
        {
            public bool Quit;
            public bool ShouldQuitMap() { return Quit; }
        }

        [Fact]
        public void The_host_asks_the_installed_callback_before_it_quits()
        {
            MapBeginQuit.SetBeginQuitCallBack(null);
            Assert.True(MapAPI.BeginQuit());

            Answer answer = new Answer();
            MapBeginQuit.SetBeginQuitCallBack(answer);
            Assert.False(MapAPI.BeginQuit());
            answer.Quit = true;
            Assert.True(MapAPI.BeginQuit());
            // The callback is shared state, so it is cleared again to keep this Answer out of
            // other tests.
            MapBeginQuit.SetBeginQuitCallBack(null);
        }
    }
}
