namespace Autodesk.Gis.Map.PointCloud.UI
{
    /// <summary>The state a palette row shows in its header.</summary>
    public enum RowHeaderImageStatusType
    {
        Default,
        JobQueued,
        JobRunning,
        JobSucceeded,
        JobFailed,
        Invalid
    }
}
