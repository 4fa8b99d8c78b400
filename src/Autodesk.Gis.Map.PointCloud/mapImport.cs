using System;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// The native allocator and the process-wide quit reactor.
    /// </summary>
    public static unsafe class mapImport
    {
        public static AcMapPCReactor* pAcMapPCReactor;

        public static void* @new(ulong size)
        {
            return (void*)Marshal.AllocHGlobal((IntPtr)(long)size);
        }

        public static void delete(void* p)
        {
            if (null != p)
                Marshal.FreeHGlobal((IntPtr)p);
        }

        public static AcMapPCReactor* AcMapPCReactor_ctor(AcMapPCReactor* p)
        {
            p->m_beginQuit = Marshal.GetFunctionPointerForDelegate(AcMapPCReactor.s_beginQuit);
            return p;
        }

        /// <summary>Copies a managed string into an owned NUL-terminated narrow string.</summary>
        internal static sbyte* NewString(string s)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(s ?? string.Empty);
        }
    }
}
