// Stand-in for the host's point cloud engine: the grid creator. It grids the points of index
// files over their bounds, each cell's value made from its points' z by the interpolation
// method; with FillGaps, an empty cell gets the inverse-distance mean of the points within the
// weight radius (or of the nearest points when there is no radius), else no-data. An ".asc"
// output is an ESRI ASCII grid, any other a baseline TIFF of 32-bit float samples with the
// GeoTIFF pixel-scale and tie-point tags.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Gis.Map.PointCloud.Manager;

namespace Autodesk.AutoCAD.Utilities.PointCloud
{
    public class GridCreator : Worker
    {
        internal const float NoData = -9999f;
        private const int NearestPoints = 4;
        private readonly List<string> m_files = new List<string>();

        // Kept as set; this stand-in always grids the whole bounds and fills gaps as FillGaps says.
        public bool FillAllGaps { get; set; }
        public bool FillBounds { get; set; }
        public bool Interpolate { get; set; }
        public bool FillGaps { get; set; }
        public InterpolationMethod InterpolationMethod { get; set; }
        /// <summary>Metres; when not above 0 it is derived from the extent (a hundredth of its larger side).</summary>
        public float CellSize { get; set; }
        public float WeightRadius { get; set; }
        public ushort EPSGCode { get; set; }

        public void AddFile(string file)
        {
            m_files.Add(file);
        }

        public ErrCode Create(string output, bool async)
        {
            return Run(async, output, () =>
            {
                List<double[]> points = new List<double[]>();
                foreach (string file in m_files)
                {
                    ushort epsg;
                    points.AddRange(IndexFile.ReadPoints(file, out epsg));
                }
                if (0 == points.Count)
                    throw new InvalidDataException("no points");
                double minX = points.Min(p => p[0]), maxX = points.Max(p => p[0]);
                double minY = points.Min(p => p[1]), maxY = points.Max(p => p[1]);
                double cell = CellSize > 0 ? CellSize : Math.Max(maxX - minX, maxY - minY) / 100;
                if (!(cell > 0))
                    cell = 1;
                int cols = (int)((maxX - minX) / cell) + 1, rows = (int)((maxY - minY) / cell) + 1;
                float[,] grid = Grid(points, minX, maxY, cell, rows, cols);
                if (string.Equals(Path.GetExtension(output), ".asc", StringComparison.OrdinalIgnoreCase))
                    WriteAsc(output, grid, minX, maxY - rows * cell, cell);
                else
                    WriteTiff(output, grid, minX, maxY, cell);
            });
        }

        private float[,] Grid(List<double[]> points, double minX, double maxY, double cell, int rows, int cols)
        {
            List<double>[,] cells = new List<double>[rows, cols];
            foreach (double[] p in points)
            {
                int row = (int)((maxY - p[1]) / cell), col = (int)((p[0] - minX) / cell);
                (cells[row, col] = cells[row, col] ?? new List<double>()).Add(p[2]);
            }
            float[,] grid = new float[rows, cols];
            for (int row = 0; row < rows; row++)
            {
                Step(row, rows);
                for (int col = 0; col < cols; col++)
                {
                    List<double> z = cells[row, col];
                    if (null != z)
                        grid[row, col] = (float)(InterpolationMethod.Minimum == InterpolationMethod ? z.Min()
                            : InterpolationMethod.Maximum == InterpolationMethod ? z.Max() : z.Average());
                    else
                        grid[row, col] = FillGaps ? Fill(points, minX + (col + 0.5) * cell, maxY - (row + 0.5) * cell) : NoData;
                }
            }
            return grid;
        }

        /// <summary>The inverse-distance mean of z at (x, y), or no-data when no point is near enough.</summary>
        private float Fill(List<double[]> points, double x, double y)
        {
            IEnumerable<KeyValuePair<double, double>> near = points
                .Select(p => new KeyValuePair<double, double>(Math.Sqrt((p[0] - x) * (p[0] - x) + (p[1] - y) * (p[1] - y)), p[2]));
            near = WeightRadius > 0 ? near.Where(d => d.Key <= WeightRadius) : near.OrderBy(d => d.Key).Take(NearestPoints);
            double weights = 0, sum = 0;
            foreach (KeyValuePair<double, double> d in near)
            {
                double w = 1 / Math.Max(d.Key, 1e-9);
                weights += w;
                sum += w * d.Value;
            }
            return weights > 0 ? (float)(sum / weights) : NoData;
        }

        private static void WriteAsc(string output, float[,] grid, double xll, double yll, double cell)
        {
            using (StreamWriter writer = new StreamWriter(output))
            {
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "ncols {0}\nnrows {1}\nxllcorner {2}\nyllcorner {3}\ncellsize {4}\nNODATA_value {5}",
                    grid.GetLength(1), grid.GetLength(0), xll, yll, cell, NoData));
                for (int row = 0; row < grid.GetLength(0); row++)
                {
                    writer.WriteLine(string.Join(" ", Enumerable.Range(0, grid.GetLength(1))
                        .Select(col => grid[row, col].ToString(CultureInfo.InvariantCulture))));
                }
            }
        }

        /// <summary>Little-endian TIFF: the samples, the two GeoTIFF arrays, then one IFD.</summary>
        private static void WriteTiff(string output, float[,] grid, double xUpperLeft, double yUpperLeft, double cell)
        {
            int rows = grid.GetLength(0), cols = grid.GetLength(1), dataLength = rows * cols * 4;
            using (BinaryWriter w = new BinaryWriter(File.Create(output)))
            {
                w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
                w.Write(8 + dataLength + 72);
                foreach (float v in grid)
                    w.Write(v);
                foreach (double v in new[] { cell, cell, 0, 0, 0, 0, xUpperLeft, yUpperLeft, 0 })
                    w.Write(v);
                var entries = new[]
                {
                    new[] { 256, 4, 1, cols }, new[] { 257, 4, 1, rows }, new[] { 258, 3, 1, 32 },
                    new[] { 259, 3, 1, 1 }, new[] { 262, 3, 1, 1 }, new[] { 273, 4, 1, 8 },
                    new[] { 277, 3, 1, 1 }, new[] { 278, 4, 1, rows }, new[] { 279, 4, 1, dataLength },
                    new[] { 339, 3, 1, 3 }, new[] { 33550, 12, 3, 8 + dataLength },
                    new[] { 33922, 12, 6, 8 + dataLength + 24 }
                };
                w.Write((ushort)entries.Length);
                foreach (int[] e in entries)
                {
                    w.Write((ushort)e[0]);
                    w.Write((ushort)e[1]);
                    w.Write(e[2]);
                    w.Write(e[3]);
                }
                w.Write(0);
            }
        }
    }
}
