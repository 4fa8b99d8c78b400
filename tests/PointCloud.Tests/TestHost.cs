using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Gis.Map;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PointCloud.Tests
{
    /// <summary>Sets the host stand-in's state and gives each test its own folder.</summary>
    internal static class TestHost
    {
        /// <summary>One open document and the given active layer (its stylizations set afterwards).</summary>
        internal static Document Open(PointCloudLayer layer)
        {
            DocumentCollection docs = Application.DocumentManager;
            while (docs.Count > 0)
                docs.Close(docs.MdiActiveDocument);
            Document doc = new Document();
            docs.Add(doc);
            MapAPI.DataManagerFiles.Clear();
            MapAPI.ActivePointCloudLayer = layer;
            return doc;
        }

        internal static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets its own folder
            // under pctests.
            string dir = Path.Combine(Path.GetTempPath(), "pctests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static string Write(string dir, string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            // Each given line is written as one line of the file, replacing any file already at
            // that path.
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
