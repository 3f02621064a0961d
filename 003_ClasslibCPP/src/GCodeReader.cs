/*
 * Adds the dispose pattern: Dispose() calls Dispose(true), which runs I9Uvg0vGJZS, then suppresses
 * finalization.
 */
using System;
using System.Runtime.InteropServices;
using PririRen;
using GarviZo;

public partial class GCodeReader : IDisposable
{
	private unsafe fsTxnVjvXh8FwXKsU2IK.aL6UXSjvuDOtXvSm4LXY* nativeReader;

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// A false argument does nothing here.
		if (disposing)
		{
			I9Uvg0vGJZS();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
