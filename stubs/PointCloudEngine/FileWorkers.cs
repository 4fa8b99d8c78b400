// Stand-in for the host's point cloud engine: the file workers (import, export, copy, merge,
// index information and deletion, point deletion). Formats: see IndexFile.cs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Autodesk.AutoCAD.Utilities.PointCloud
{
    /// <summary>Canonical point text to an index file with the EPSG code given.</summary>
    public class FileImporter : Worker
    {
        private string m_source, m_output, m_epsg;

        public void Init(string source, string output, string coordinateSystem, string epsg)
        {
            m_source = source;
            m_output = output;
            m_epsg = epsg;
        }

        public ErrCode Import(bool async)
        {
            return Run(async, m_output, () =>
            {
                ushort epsg = ushort.Parse(m_epsg ?? "0", NumberStyles.None, CultureInfo.InvariantCulture);
                List<double[]> points = File.ReadLines(m_source).Where(l => l.Trim().Length > 0).Select(IndexFile.ParseCanonical).ToList();
                WritePoints(m_output, epsg, points);
            });
        }
    }

    /// <summary>An index file to canonical point text.</summary>
    public class FileExporter : Worker
    {
        private string m_source, m_output;

        public void Init(string source, string output, string coordinateSystem)
        {
            m_source = source;
            m_output = output;
        }

        public ErrCode Export(bool async)
        {
            return Run(async, m_output, () =>
            {
                ushort epsg;
                WritePoints(m_output, null, IndexFile.ReadPoints(m_source, out epsg));
            });
        }
    }

    public class FileCopier : Worker
    {
        private readonly string m_source, m_output;

        public FileCopier(string source, string output)
        {
            m_source = source;
            m_output = output;
        }

        public ErrCode Copy(bool async)
        {
            return Run(async, m_output, () =>
            {
                using (FileStream input = File.OpenRead(m_source))
                using (FileStream output = File.Create(m_output))
                {
                    byte[] buffer = new byte[65536];
                    for (int n; (n = input.Read(buffer, 0, buffer.Length)) > 0;)
                    {
                        Step(input.Position, input.Length);
                        output.Write(buffer, 0, n);
                    }
                }
            });
        }
    }

    /// <summary>Index files to one; its EPSG code is the one set, else the first input's.</summary>
    public class FileMerger : Worker
    {
        private readonly List<string> m_files = new List<string>();
        private ushort? m_epsg;

        public void AddFile(string file)
        {
            m_files.Add(file);
        }

        public void SetEPSGCode(ushort epsg)
        {
            m_epsg = epsg;
        }

        public ErrCode MergeFiles(string output, bool async)
        {
            return Run(async, output, () =>
            {
                List<double[]> points = new List<double[]>();
                ushort? epsg = m_epsg;
                foreach (string file in m_files)
                {
                    ushort code;
                    points.AddRange(IndexFile.ReadPoints(file, out code));
                    epsg = epsg ?? code;
                }
                if (!epsg.HasValue)
                    throw new InvalidDataException("no input");
                WritePoints(output, epsg, points);
            });
        }
    }

    public class ISDFileInfo
    {
        public ISDFileInfo(string file)
        {
            try
            {
                using (StreamReader reader = new StreamReader(file))
                    EPSG = IndexFile.ReadHeader(reader);
                Valid = true;
            }
            catch (System.Exception)
            {
                Valid = false;
            }
        }

        public bool Valid { get; }
        public ushort EPSG { get; }
    }

    /// <summary>Deletes the index file that belongs to a path.</summary>
    public class IndexFileDeleter
    {
        private readonly string m_file;

        public IndexFileDeleter(string file)
        {
            m_file = Path.ChangeExtension(file, ".isd");
        }

        public void Delete()
        {
            if (File.Exists(m_file))
                File.Delete(m_file);
        }
    }

    /// <summary>A box of points, from its minimum to its maximum corner.</summary>
    public class SelectionDef
    {
        public SelectionDef(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            Min = new[] { minX, minY, minZ };
            Max = new[] { maxX, maxY, maxZ };
        }

        public double[] Min { get; }
        public double[] Max { get; }

        internal bool Contains(double[] p)
        {
            for (int i = 0; i < 3; i++)
            {
                if (p[i] < Min[i] || p[i] > Max[i])
                    return false;
            }
            return true;
        }
    }

    /// <summary>Removes in place the points inside any box, or, inverted, those outside them all.</summary>
    public class PointDeleter : Worker
    {
        private readonly string m_file;
        private readonly List<SelectionDef> m_filter;
        private readonly bool m_invert;

        public PointDeleter(string file, List<SelectionDef> filter, bool invert)
        {
            m_file = file;
            m_filter = filter;
            m_invert = invert;
        }

        public ErrCode Delete(bool async)
        {
            string temp = m_file + ".tmp";
            return Run(async, temp, () =>
            {
                ushort epsg;
                List<double[]> kept = IndexFile.ReadPoints(m_file, out epsg)
                    .Where(p => m_filter.Any(box => box.Contains(p)) == m_invert).ToList();
                WritePoints(temp, epsg, kept);
                File.Delete(m_file);
                File.Move(temp, m_file);
            });
        }
    }
}
