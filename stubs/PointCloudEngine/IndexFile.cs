// Stand-in for the host's point cloud engine: its file formats. Canonical point text has a point
// "x y z intensity classification" per line; an index file (.isd) has a first line "ISD <epsg>"
// (0: no coordinate system), then canonical point lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Autodesk.AutoCAD.Utilities.PointCloud
{
    internal static class IndexFile
    {
        internal static double[] ParseCanonical(string line)
        {
            double[] p = line.Split(' ').Select(s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
            if (5 != p.Length)
                throw new InvalidDataException(line);
            return p;
        }

        internal static string Canonical(double[] p)
        {
            return string.Join(" ", p.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>The EPSG code in the header; throws when the file is no index file.</summary>
        internal static ushort ReadHeader(TextReader reader)
        {
            string[] header = (reader.ReadLine() ?? string.Empty).Split(' ');
            ushort epsg;
            if (2 != header.Length || "ISD" != header[0] ||
                !ushort.TryParse(header[1], NumberStyles.None, CultureInfo.InvariantCulture, out epsg))
                throw new InvalidDataException("not an index file");
            return epsg;
        }

        internal static List<double[]> ReadPoints(string path, out ushort epsg)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                epsg = ReadHeader(reader);
                List<double[]> points = new List<double[]>();
                for (string line; null != (line = reader.ReadLine());)
                    points.Add(ParseCanonical(line));
                return points;
            }
        }

        internal static string Header(ushort epsg)
        {
            return "ISD " + epsg.ToString(CultureInfo.InvariantCulture);
        }
    }
}
