using System.Runtime.InteropServices;
using PririRen;

/// <summary>
/// Copying an entity copies its fields, but the copy shares the same geometry reference.
/// </summary>
public struct GCodeEntity
{
	public IBasicGeometry geometry;

	public bool transformable;

	public int fileOffset;

	public int lineNumber;

	public double feedrate;

	/// <summary>
	/// transformable is marshalled as a one-byte value (U1) at the native boundary.
	/// </summary>
	public GCodeEntity(IBasicGeometry geometry, int fileOffset, int lineNumber, double feedrate, [MarshalAs(UnmanagedType.U1)] bool transformable)
	{
		this.transformable = transformable;
		this.geometry = geometry;
		this.fileOffset = fileOffset;
		this.lineNumber = lineNumber;
		this.feedrate = feedrate;
	}
}
