using System;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// The reactor the host calls before it quits; its first field is the address of the handler.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AcMapPCReactor
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal delegate bool BeginQuitHandler();

        /// <summary>Kept in a static field so the function pointer stays valid.</summary>
        internal static readonly BeginQuitHandler s_beginQuit = MapBeginQuit.ShouldQuitMap;

        internal IntPtr m_beginQuit;
    }
}
