// Stand-in for the GIS host's map API: the active point cloud layer, the data manager's
// files, the registered reactors and the quit query. It holds the host's state; the
// plug-in reads and writes it.
using System;
using System.Collections.Generic;
using Autodesk.Gis.Map.Constants;

namespace Autodesk.Gis.Map
{
    /// <summary>The facts of a point cloud layer and its three native stylizations.</summary>
    public class PointCloudLayer
    {
        public bool HasClassification { get; set; }
        public bool HasIntensity { get; set; }
        public bool HasRGB { get; set; }
        public bool IsPointCloudEx { get; set; }
        public bool IsByColor { get; set; }
        public CloudStylizationType ActiveStylization { get; set; }
        public IntPtr ClassifiedStylization { get; set; }
        public IntPtr ElevationStylization { get; set; }
        public IntPtr IntensityStylization { get; set; }
    }

    public static unsafe class MapAPI
    {
        private static PointCloudLayer s_activeLayer;
        private static readonly List<IntPtr> s_reactors = new List<IntPtr>();

        /// <summary>Raised when the active layer changes.</summary>
        public static event EventHandler ActiveLayerChanged;

        /// <summary>The active point cloud layer, null when there is none.</summary>
        public static PointCloudLayer ActivePointCloudLayer
        {
            get { return s_activeLayer; }
            set
            {
                s_activeLayer = value;
                ActiveLayerChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>The files attached to the map's data manager.</summary>
        public static List<string> DataManagerFiles { get; } = new List<string>();

        public static void RegisterReactor(void* reactor)
        {
            s_reactors.Add((IntPtr)reactor);
        }

        /// <summary>
        /// The host is about to quit: it quits only when every reactor agrees. A reactor's first
        /// field is the address of its handler, a native function that answers with one byte.
        /// </summary>
        public static bool BeginQuit()
        {
            foreach (IntPtr reactor in s_reactors)
            {
                IntPtr handler = *(IntPtr*)reactor;
                if (handler != IntPtr.Zero && 0 == ((delegate* unmanaged[Cdecl]<byte>)handler)())
                    return false;
            }
            return true;
        }
    }
}

namespace Autodesk.Gis.Map.Constants
{
    public enum CloudStylizationType
    {
        None,
        Classification,
        Elevation,
        Intensity,
        RGB
    }
}

namespace Autodesk.Gis.Map.Utilities
{
    // The plug-in imports this namespace; it uses nothing from it.
    internal static class NamespacePlaceholder
    {
    }
}

namespace Autodesk.Gis.Map.Project
{
    // The plug-in imports this namespace; it uses nothing from it.
    internal static class NamespacePlaceholder
    {
    }
}
