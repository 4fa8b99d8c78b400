namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>Numbered as the host's CloudStylizationType.</summary>
    public enum StylizationType
    {
        eNone,
        eLiDAR_Class,
        eElevation,
        eIntensity,
        eRGB
    }
}
