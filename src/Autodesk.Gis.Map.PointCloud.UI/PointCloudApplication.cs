using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    /// <summary>
    /// The class the host loads: it installs the quit callback, and its commands show the point
    /// cloud and grid surface palettes, each made once. Its fields hold no palette type, so the
    /// class loads where the palettes' WPF does not.
    /// </summary>
    public class PointCloudApplication : IExtensionApplication, IBeginQuitCallBack
    {
        private static PaletteSet s_pointCloudSet, s_gridSurfaceSet;
        private static Action s_addIndexFilesFromDM;

        /// <summary>The quit dialogs of the palettes made so far.</summary>
        private static readonly List<Func<string, bool>> s_quitDialogs = new List<Func<string, bool>>();

        public void Initialize()
        {
            MapBeginQuit.SetBeginQuitCallBack(this);
        }

        public void Terminate()
        {
        }

        /// <summary>The host may quit when every palette made so far agrees.</summary>
        public bool ShouldQuitMap()
        {
            return s_quitDialogs.All(dialog => dialog(null));
        }

        [CommandMethod("POINTCLOUDMANAGER")]
        public void ShowPointCloudManager()
        {
            if (null == s_pointCloudSet)
            {
                PaletteSet set = new PaletteSet("Point Cloud Manager", new Guid("8E3D5F0A-6C41-4C9B-9A57-3B1F2D6E7C01"));
                s_pointCloudSet = AddPalette(set, new PointCloudManager(set));
            }
            s_pointCloudSet.Visible = true;
        }

        [CommandMethod("GRIDSURFACEPROCESSOR")]
        public void ShowGridSurfaceProcessor()
        {
            if (null == s_gridSurfaceSet)
            {
                PaletteSet set = new PaletteSet("Grid Surface Processor", new Guid("8E3D5F0A-6C41-4C9B-9A57-3B1F2D6E7C02"));
                GridSurfaceProcessor processor = new GridSurfaceProcessor(set);
                s_gridSurfaceSet = AddPalette(set, processor);
                s_addIndexFilesFromDM = processor.AddIndexFileFromDM;
            }
            s_addIndexFilesFromDM();
            s_gridSurfaceSet.Visible = true;
        }

        /// <summary>The palette was made with its set, which its constructor needs.</summary>
        private static PaletteSet AddPalette(PaletteSet set, PCGenericControl palette)
        {
            set.AddVisual(set.Name, palette);
            set.SizeChanged += (sender, e) => palette.Resize(set);
            palette.Resize(set);
            s_quitDialogs.Add(palette.ShouldQuitMapDialog);
            return set;
        }
    }
}
