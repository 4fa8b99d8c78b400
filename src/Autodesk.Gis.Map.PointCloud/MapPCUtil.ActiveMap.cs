using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Gis.Map;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// Queries of the host's active map: its point cloud layer, the layer's stylizations and the
    /// index files of its data manager.
    /// </summary>
    public partial class MapPCUtil
    {
        /// <summary>Raised when the host's active layer changes; noContext when there is none.</summary>
        public static event EventHandler<StyleContextArgs> StyleContextChanged;

        static MapPCUtil()
        {
            MapAPI.ActiveLayerChanged += (sender, e) =>
                StyleContextChanged?.Invoke(null, new StyleContextArgs(null == MapAPI.ActivePointCloudLayer));
        }

        public static bool IsByColor()
        {
            return MapAPI.ActivePointCloudLayer?.IsByColor ?? false;
        }

        /// <summary>A surface can be made when the map holds an index file.</summary>
        public static bool HasCreateSurface()
        {
            List<string> files = new List<string>();
            GetIndexFileNames(ref files);
            return files.Count > 0;
        }

        /// <summary>Index files can be made when a document is open.</summary>
        public static bool HasCreateIndex()
        {
            return null != Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        }

        public static bool HasExportPointCloud()
        {
            return null != MapAPI.ActivePointCloudLayer;
        }

        public static StylizationType GetActiveStylization()
        {
            PointCloudLayer layer = MapAPI.ActivePointCloudLayer;
            return null == layer ? StylizationType.eNone : (StylizationType)layer.ActiveStylization;
        }

        /// <summary>Copies of the active layer's stylizations, null where it has none.</summary>
        public static void GetStylizationData(ref Stylization classified, ref Stylization elevation, ref Stylization intensity)
        {
            PointCloudLayer layer = MapAPI.ActivePointCloudLayer;
            classified = Copy(layer?.ClassifiedStylization ?? IntPtr.Zero);
            elevation = Copy(layer?.ElevationStylization ?? IntPtr.Zero);
            intensity = Copy(layer?.IntensityStylization ?? IntPtr.Zero);
        }

        /// <summary>Assigns the given stylizations to those the active layer has.</summary>
        public static unsafe void SetStylizationData(Stylization classified, Stylization elevation, Stylization intensity)
        {
            PointCloudLayer layer = MapAPI.ActivePointCloudLayer;
            if (null == layer)
                return;
            Assign(layer.ClassifiedStylization, classified);
            Assign(layer.ElevationStylization, elevation);
            Assign(layer.IntensityStylization, intensity);
        }

        /// <summary>Lists the index files attached to the map's data manager.</summary>
        public static void GetIndexFileNames(ref List<string> indexFiles)
        {
            foreach (string file in MapAPI.DataManagerFiles)
            {
                if (string.Equals(Path.GetExtension(file), ".isd", StringComparison.OrdinalIgnoreCase))
                    indexFiles.Add(file);
            }
        }

        private static unsafe Stylization Copy(IntPtr native)
        {
            return IntPtr.Zero == native ? null : new Stylization((PointCloudStylization*)native);
        }

        private static unsafe void Assign(IntPtr native, Stylization value)
        {
            if (IntPtr.Zero != native && null != value)
                ManagedCloudStylizationHelpers.ManagedStylization_Assign((PointCloudStylization*)native, value.Imp());
        }
    }
}
