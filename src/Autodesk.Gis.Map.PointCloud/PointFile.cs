using System;
using System.Globalization;
using System.IO;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// The point formats that the workers read and write. Point text: a line of three or more
    /// numbers (separated by spaces, tabs, commas or semicolons) is a point
    /// "x y z [intensity [classification]]", other lines are skipped. Canonical point text:
    /// "x y z intensity classification". Index file: a first line "ISD epsg", then canonical lines.
    /// </summary>
    internal static unsafe class PointFile
    {
        private static readonly char[] Separators = { ' ', '\t', ',', ';' };

        /// <summary>The point's values, or null when the line is no point.</summary>
        internal static double[] ParsePoint(string line)
        {
            string[] fields = line.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 3)
                return null;
            double[] values = new double[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                if (!double.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                    return null;
            }
            return values;
        }

        /// <summary>The canonical line of a point; intensity defaults to 0, classification to 1.</summary>
        internal static string Canonical(double[] values)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}",
                values[0], values[1], values[2],
                values.Length > 3 ? values[3] : 0.0,
                values.Length > 4 ? values[4] : 1.0);
        }

        internal static string IndexHeader(ushort epsg)
        {
            return "ISD " + epsg.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The EPSG code in an index file's header, or -1 when the file is no index file.</summary>
        internal static int ReadEpsg(string path)
        {
            if (!File.Exists(path))
                return -1;
            using (StreamReader reader = new StreamReader(path))
            {
                string[] header = (reader.ReadLine() ?? string.Empty).Split(' ');
                ushort epsg;
                if (2 == header.Length && "ISD" == header[0] &&
                    ushort.TryParse(header[1], NumberStyles.None, CultureInfo.InvariantCulture, out epsg))
                    return epsg;
            }
            return -1;
        }

        /// <summary>
        /// Writes dest from the lines of src, each passed with its number through convert (a null
        /// line is dropped), and reports progress. A cancel or an error removes dest.
        /// </summary>
        internal static WorkerResult Transcribe(NativeWorker* w, string src, string dest, Func<string, int, string> convert)
        {
            try
            {
                using (StreamReader reader = new StreamReader(src))
                using (StreamWriter writer = new StreamWriter(dest))
                {
                    double length = Math.Max(1, reader.BaseStream.Length);
                    string line;
                    for (int n = 0; null != (line = reader.ReadLine()); n++)
                    {
                        if (!NativeWorker.Step(w, 100.0 * reader.BaseStream.Position / length))
                            throw new OperationCanceledException();
                        string output = convert(line, n);
                        if (null != output)
                            writer.WriteLine(output);
                    }
                }
                return WorkerResult.Success;
            }
            catch (Exception)
            {
                if (File.Exists(dest))
                    File.Delete(dest);
                return WorkerResult.Failure;
            }
        }
    }
}
