namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>Result of the coordinate-system and XYZ workers, numbered as the engine's ErrCode.</summary>
    public enum WorkerResult
    {
        Success = 0,
        Failure = 1
    }
}
