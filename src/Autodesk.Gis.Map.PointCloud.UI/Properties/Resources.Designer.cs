namespace Autodesk.Gis.Map.PointCloud.UI.Properties
{
    /// <summary>
    /// Strongly typed access to the strings and images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (null == resourceMan)
                    resourceMan = new global::System.Resources.ResourceManager("Autodesk.Gis.Map.PointCloud.UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap pcm_image_list
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("pcm_image_list", resourceCulture); }
        }

        internal static string Addfile
        {
            get { return ResourceManager.GetString("Addfile", resourceCulture); }
        }

        internal static string CreateGroup
        {
            get { return ResourceManager.GetString("CreateGroup", resourceCulture); }
        }

        internal static string RemoveFromGroup
        {
            get { return ResourceManager.GetString("RemoveFromGroup", resourceCulture); }
        }

        internal static string RemoveFile
        {
            get { return ResourceManager.GetString("RemoveFile", resourceCulture); }
        }

        internal static string RemoveGroup
        {
            get { return ResourceManager.GetString("RemoveGroup", resourceCulture); }
        }

        internal static string CancelProcessing
        {
            get { return ResourceManager.GetString("CancelProcessing", resourceCulture); }
        }

        internal static string Refresh
        {
            get { return ResourceManager.GetString("Refresh", resourceCulture); }
        }

        internal static string PointCloudSourceFilter
        {
            get { return ResourceManager.GetString("PointCloudSourceFilter", resourceCulture); }
        }

        internal static string GridSurfaceSourceFilter
        {
            get { return ResourceManager.GetString("GridSurfaceSourceFilter", resourceCulture); }
        }

        internal static string PointCloudOutputFilter
        {
            get { return ResourceManager.GetString("PointCloudOutputFilter", resourceCulture); }
        }

        internal static string GridSurfaceOutputFilter
        {
            get { return ResourceManager.GetString("GridSurfaceOutputFilter", resourceCulture); }
        }

        internal static string Status
        {
            get { return ResourceManager.GetString("Status", resourceCulture); }
        }

        internal static string QuitMapDialogItem_NotExit
        {
            get { return ResourceManager.GetString("QuitMapDialogItem_NotExit", resourceCulture); }
        }

        internal static string QuitMapDialogItem_Exit
        {
            get { return ResourceManager.GetString("QuitMapDialogItem_Exit", resourceCulture); }
        }

        internal static string GeoTiff
        {
            get { return ResourceManager.GetString("GeoTiff", resourceCulture); }
        }

        internal static string ESRIASC
        {
            get { return ResourceManager.GetString("ESRIASC", resourceCulture); }
        }

        internal static string CSAssignerStatus
        {
            get { return ResourceManager.GetString("CSAssignerStatus", resourceCulture); }
        }

        internal static string CSReprojectorStatus
        {
            get { return ResourceManager.GetString("CSReprojectorStatus", resourceCulture); }
        }

        internal static string CopyStatus
        {
            get { return ResourceManager.GetString("CopyStatus", resourceCulture); }
        }

        internal static string ExportStatus
        {
            get { return ResourceManager.GetString("ExportStatus", resourceCulture); }
        }

        internal static string ImportStatus
        {
            get { return ResourceManager.GetString("ImportStatus", resourceCulture); }
        }

        internal static string CreateGridStatus
        {
            get { return ResourceManager.GetString("CreateGridStatus", resourceCulture); }
        }

        internal static string MergeStatus
        {
            get { return ResourceManager.GetString("MergeStatus", resourceCulture); }
        }

        internal static string FilterStatus
        {
            get { return ResourceManager.GetString("FilterStatus", resourceCulture); }
        }
    }
}
