namespace Autodesk.Gis.Map.PointCloud.Manager
{
    /// <summary>How a grid cell's value is made from the points that fall in it.</summary>
    public enum InterpolationMethod
    {
        Mean,
        Minimum,
        Maximum
    }
}
