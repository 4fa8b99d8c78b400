using System;
using System.IO;
using System.Linq;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public static class Utility
    {
        /// <summary>True when the file name is empty or invalid, or its folder does not exist.</summary>
        public static bool OutputfileDirectoryInvalid(string path)
        {
            try
            {
                string name = Path.GetFileName(path);
                if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    return true;
                return !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path)));
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// True when the path's extension is one of the filter's patterns, e.g. "*.isd" of
        /// "Index Files (*.isd)|*.isd".
        /// </summary>
        public static bool CheckForValidFormat(string path, string filter)
        {
            string[] parts = (filter ?? string.Empty).Split('|');
            string extension = Path.GetExtension(path ?? string.Empty);
            return Enumerable.Range(0, parts.Length / 2)
                .SelectMany(i => parts[2 * i + 1].Split(';'))
                .Any(p => "*.*" == p.Trim() || string.Equals("*" + extension, p.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
