using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using GarviZo;

namespace Imaging
{
	/// <summary>
	/// Tells whether the data of an image that was asked for could be loaded.
	/// </summary>
	public class ImageLoadDataEventArgs : EventArgs
	{
		public bool DataIsAvailable { get; set; }
	}

	/// <summary>
	/// The slab image: its trace, the slab that supplied it, the events the slab screens follow
	/// and the drawing of the trace onto the image.
	/// </summary>
	public partial class EditableBitmap
	{
		/// <summary>
		/// Raised when loading a file starts.
		/// </summary>
		public event EventHandler OperationStarted;

		/// <summary>
		/// Raised when a file has been loaded, telling that its data is available.
		/// </summary>
		public event EventHandler<ImageLoadDataEventArgs> ImageLoadDataAvailable;

		/// <summary>
		/// Raised when a property of the image (such as Trace) changes.
		/// </summary>
		public event PropertyChangedEventHandler StateHasChanged;

		private List<List<BasicPoint>> trace;

		/// <summary>
		/// The outline of the slab on the image, in millimetres.
		/// </summary>
		public List<List<BasicPoint>> Trace
		{
			get { return trace; }
			set
			{
				trace = value;
				StateHasChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Trace)));
			}
		}

		/// <summary>
		/// The slab whose image this is.
		/// </summary>
		public object SupplierSlab { get; set; }

		/// <summary>
		/// The image's size and pixel layout, for an error log.
		/// </summary>
		public string DumpLastError()
		{
			return string.Format("Image {0}x{1} {2}. ", Width, Height, PixelFormat);
		}

		/// <summary>
		/// Draws the rings of a trace (in millimetres, at the image's resolution) as closed lines
		/// of the colour, width pixels wide (the low byte of lineStyle, at least 1).
		/// </summary>
		public void DrawTrace(List<List<BasicPoint>> trace, Color color, int lineStyle)
		{
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Pen pen = new Pen(color, Math.Max(1, lineStyle & 0xFF)))
				foreach (PointF[] ring in ToPixels(trace))
					if (ring.Length > 1)
						g.DrawPolygon(pen, ring);
		}

		/// <summary>
		/// Paints everything outside the trace's outer ring (in millimetres, at the image's
		/// resolution) in the background colour.
		/// </summary>
		public void FillOutside(List<List<BasicPoint>> trace)
		{
			if (trace == null || trace.Count == 0 || trace[0].Count < 3)
				return;
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Region outside = new Region(new Rectangle(0, 0, Width, Height)))
			using (System.Drawing.Drawing2D.GraphicsPath ring = new System.Drawing.Drawing2D.GraphicsPath())
			using (Brush brush = new SolidBrush(DefaultBackgroundColor))
			{
				ring.AddPolygon(ToPixels(trace)[0]);
				outside.Exclude(ring);
				g.FillRegion(brush, outside);
			}
		}

		private List<PointF[]> ToPixels(List<List<BasicPoint>> trace)
		{
			ValtaVel.MillimetersPerPixel size = DeterminePixelSize();
			return trace.Select(r => r.Select(p => new PointF((float)(p.X / size.WidthMillimeters), (float)(p.Y / size.HeightMillimeters))).ToArray()).ToList();
		}
	}
}
