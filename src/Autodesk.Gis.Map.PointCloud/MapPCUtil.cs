/*
 * Four static yes/no queries each forward to a Module1 call and return its result as a one-byte
 * bool; disposal follows the standard IDisposable pattern.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud;

public partial class MapPCUtil : IDisposable
{
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool HasClassification()
	{
		return Module1.cqu();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool HasIntensity()
	{
		return Module1.cqt();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool HasRGB()
	{
		return Module1.cqs();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool IsPointCloudEx()
	{
		return Module1.cqr();
	}

	/// <summary>
	/// Does nothing here; a subclass can override it to release resources when disposing is true.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}
