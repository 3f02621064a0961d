/*
 * A DrawnLayer that also implements IDisposable and, as written, holds no state: its queries
 * return fixed values, and every other method returns at once without effect.
 */
using System;

namespace GerberTools;

internal partial class LineEditLayer : ValtaVel.DrawnLayer, IDisposable
{
	public LineEditLayer()
	{
	}

	/// <summary>
	/// The scale passed in is not stored.
	/// </summary>
	public void SetScale(float scale)
	{
	}

	public void AddLineChanged(LineChangedHandler handler)
	{
	}

	public void RemoveLineChanged(LineChangedHandler handler)
	{
	}

	/// <summary>
	/// Reports true whatever SetEditing was given.
	/// </summary>
	public bool GetEditing()
	{
		return true;
	}

	public void SetEditing(bool editing)
	{
	}

	/// <summary>
	/// Returns null, whatever SetLine received.
	/// </summary>
	public PririRen.BasicLine GetLine()
	{
		return null;
	}

	public void SetLine(PririRen.BasicLine line)
	{
	}

	public void ResetLine()
	{
	}

	private void DrawHandle(System.Drawing.Graphics graphics, System.Drawing.Pen pen, System.Drawing.Brush brush, GarviZo.BasicPoint point)
	{
	}

	/// <summary>
	/// Returns the default PointF, (0, 0), for any point.
	/// </summary>
	private System.Drawing.PointF ToScreenPoint(GarviZo.BasicPoint point)
	{
		return default(System.Drawing.PointF);
	}

	private void DrawLine(System.Drawing.Graphics graphics, System.Drawing.Pen pen, System.Drawing.Brush brush)
	{
	}

	/// <summary>
	/// Returns null for any size.
	/// </summary>
	private GarviZo.BasicVector ToVector(System.Drawing.SizeF size)
	{
		return null;
	}

	private void DrawBackground(System.Drawing.Graphics graphics, System.Drawing.Color backColor, System.Drawing.Color foreColor)
	{
	}

	private void DrawOverlay(System.Drawing.Graphics graphics, System.Drawing.Color color, System.Drawing.Pen pen, System.Drawing.Brush brush)
	{
	}

	public override void Composite(ValtaVel.RenderLayerTarget target, bool force)
	{
	}

	private int HitTestHandle(GarviZo.BasicPoint point, double tolerance)
	{
		// Yields 0 for any point and tolerance.
		return 0;
	}

	/// <summary>
	/// Each mouse override returns true, and MouseMove also reports handled as false.
	/// </summary>
	public override bool MouseButtonDown(System.Windows.Forms.MouseButtons button, System.Drawing.PointF location)
	{
		return true;
	}

	public override bool MouseButtonUp(System.Windows.Forms.MouseButtons button, System.Drawing.PointF location)
	{
		return true;
	}

	public override bool MouseMove(System.Drawing.PointF location, System.Drawing.PointF previous, out bool handled)
	{
		handled = false;
		return true;
	}

	/// <summary>
	/// Returns 0 and leaves handled unchanged.
	/// </summary>
	private int DragHandle(System.Drawing.PointF location, System.Drawing.PointF previous, ref bool handled)
	{
		return 0;
	}

	private void MoveLine(System.Drawing.PointF location, System.Drawing.PointF previous, ref bool handled)
	{
	}

	private void RaiseLineChanged()
	{
	}

	private void SnapToAngle(ref GarviZo.BasicPoint point, GarviZo.Unit.Degree angle)
	{
	}

	private void SetStartPoint(GarviZo.BasicPoint point)
	{
	}

	private void SetEndPoints(GarviZo.BasicPoint start, GarviZo.BasicPoint end)
	{
	}

	private void SelectHandle(int index)
	{
	}

	/// <summary>
	/// Returns null for any bitmap and size, and the input bitmap is not read.
	/// </summary>
	public Imaging.EditableBitmap CropBitmap(Imaging.EditableBitmap bitmap, int width, int height)
	{
		return null;
	}

	protected virtual void Dispose(bool disposing)
	{
	}

	/// <summary>
	/// Neither Dispose overload releases anything, and the public one does not call the protected
	/// one.
	/// </summary>
	public void Dispose()
	{
	}
}
