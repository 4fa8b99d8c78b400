/*
 * Declares one yes-or-no query, ShouldQuitMap, for implementers to answer.
 */
namespace Autodesk.Gis.Map.PointCloud
{
    public interface IBeginQuitCallBack
    {
        bool ShouldQuitMap();
    }
}
