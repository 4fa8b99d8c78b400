namespace Autodesk.Gis.Map.PointCloud.Manager
{
    /// <summary>Grid output formats; PNM and XYZ are the native names of GeoTIFF and ESRIASC.</summary>
    public enum FileType
    {
        GeoTIFF = 0,
        ESRIASC = 1,
        PNM = GeoTIFF,
        XYZ = ESRIASC
    }
}
