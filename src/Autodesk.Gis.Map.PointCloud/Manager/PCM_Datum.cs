/*
 * Gives the shared datum base a manual lifetime. Ctor makes empty group and output strings, the
 * copy Ctor deep-copies every string, Dtor frees them all and zeroes the struct, and Assign is
 * Dtor followed by a copy. The source list is a pointer array with a count; removing and clearing
 * free strings but never shrink the array.
 */
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud.Manager
{
    /// <summary>
    /// Native base of both datums: the source files, the group name and the output file, each an
    /// owned narrow string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PCM_Datum
    {
        /// <summary>
        /// Each of the first m_sourceFileCount entries points to a string the datum owns.
        /// </summary>
        internal sbyte** m_sourceFiles;
        internal uint m_sourceFileCount;
        internal sbyte* m_groupName;
        internal sbyte* m_outputFile;

        public static bool RemoveSourceFile(PCM_Datum* d, uint i)
        {
            if (i >= d->m_sourceFileCount)
                return false;
            // Frees the string, then shifts the later entries down. Removing index 0 of three
            // moves entries 1 and 2 to 0 and 1 and leaves a count of 2.
            mapImport.delete(d->m_sourceFiles[i]);
            for (uint j = i + 1; j < d->m_sourceFileCount; j++)
                d->m_sourceFiles[j - 1] = d->m_sourceFiles[j];
            d->m_sourceFileCount--;
            return true;
        }

        public static void ClearSourceFiles(PCM_Datum* d)
        {
            for (uint i = 0; i < d->m_sourceFileCount; i++)
                mapImport.delete(d->m_sourceFiles[i]);
            // The pointer array itself is kept; only Dtor frees it.
            d->m_sourceFileCount = 0;
        }

        public static uint SourceFileCount(PCM_Datum* d)
        {
            return d->m_sourceFileCount;
        }

        public static sbyte* get_SourceFile(PCM_Datum* d, uint i)
        {
            // There is no bounds check: i must be below the count.
            return d->m_sourceFiles[i];
        }

        public static sbyte* get_GroupName(PCM_Datum* d)
        {
            return d->m_groupName;
        }

        public static sbyte* get_OutputFile(PCM_Datum* d)
        {
            return d->m_outputFile;
        }

        internal static void Ctor(PCM_Datum* d)
        {
            *d = default(PCM_Datum);
            // Empty strings rather than null, so the group and output getters return a string from
            // the start.
            d->m_groupName = mapImport.NewString(string.Empty);
            d->m_outputFile = mapImport.NewString(string.Empty);
        }

        /// <summary>Deep copy of other into the uninitialised d.</summary>
        internal static void Ctor(PCM_Datum* d, PCM_Datum* other)
        {
            *d = default(PCM_Datum);
            d->m_groupName = mapImport.NewString(new string(other->m_groupName));
            d->m_outputFile = mapImport.NewString(new string(other->m_outputFile));
            d->m_sourceFileCount = other->m_sourceFileCount;
            // Sized to exactly the copied count.
            d->m_sourceFiles = (sbyte**)mapImport.@new((ulong)(other->m_sourceFileCount * sizeof(sbyte*)));
            for (uint i = 0; i < other->m_sourceFileCount; i++)
                d->m_sourceFiles[i] = mapImport.NewString(new string(other->m_sourceFiles[i]));
        }

        internal static void Dtor(PCM_Datum* d)
        {
            ClearSourceFiles(d);
            mapImport.delete(d->m_sourceFiles);
            mapImport.delete(d->m_groupName);
            mapImport.delete(d->m_outputFile);
            *d = default(PCM_Datum);
        }

        internal static void Assign(PCM_Datum* d, PCM_Datum* other)
        {
            // Guards against self-assignment, which would free other's strings before copying
            // them.
            if (d == other)
                return;
            Dtor(d);
            Ctor(d, other);
        }
    }
}
