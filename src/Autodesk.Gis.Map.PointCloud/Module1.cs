using Autodesk.Gis.Map;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// Facts of the host's active point cloud layer; false when there is none.
    /// </summary>
    internal static class Module1
    {
        internal static bool cqu()
        {
            return MapAPI.ActivePointCloudLayer?.HasClassification ?? false;
        }

        internal static bool cqt()
        {
            return MapAPI.ActivePointCloudLayer?.HasIntensity ?? false;
        }

        internal static bool cqs()
        {
            return MapAPI.ActivePointCloudLayer?.HasRGB ?? false;
        }

        internal static bool cqr()
        {
            return MapAPI.ActivePointCloudLayer?.IsPointCloudEx ?? false;
        }
    }
}
