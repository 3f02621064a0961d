using System;
using System.Collections.Generic;
using System.Linq;

using GarviZo;
using PririRen;
using ValtaVel;

namespace GarteLio
{
	/// <summary>
	/// The seam's rendering, snap points and mirroring, and the small screen types its snap-point
	/// markers are laid out with.
	/// </summary>
	public partial class DynamicSeamGeometry
	{
		/// <summary>
		/// The world the seam belongs to: the one being worked on.
		/// </summary>
		World wParent => World.WorkingWorld;

		/// <summary>
		/// A seam clipped at an end point gets a mirrored half past it.
		/// </summary>
		bool HasMirroredHalf() => parameters?.EndPoint != null;

		/// <summary>
		/// The seam's elements drawn through the renderer into one rendered geometry.
		/// </summary>
		RenderedGeometry BuildSeamGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
		{
			renderer.BeginBuildRenderedGeometry();
			if (parameters != null)
				renderer.SetColor(parameters.Color);
			for (int i = 0; i < Count; i++)
				renderer.Render(this[i]);
			return renderer.EndBuildRenderedGeometry();
		}

		/// <summary>
		/// The points a seam end can snap to on its contour: the ends of the contour's elements, when
		/// end point snapping is on.
		/// </summary>
		IEnumerable<BasicPoint> GetHoleSnapPoints(bool endpointSnap)
		{
			if (!endpointSnap || Owner == null)
				return Enumerable.Empty<BasicPoint>();
			return Owner.Geometries.Select(g => g.StartPoint);
		}

		struct Size
		{
			public Size(int width, int height) { Width = width; Height = height; }
			public int Width;
			public int Height;
		}

		struct Basic2DSize
		{
			public Basic2DSize(double width, double height) { Width = width; Height = height; }
			public double Width;
			public double Height;
		}

		/// <summary>
		/// A point on the screen plane.
		/// </summary>
		struct BasicPointF
		{
			public float x;
			public float y;

			public static explicit operator BasicPointF(BasicPoint p) => new BasicPointF { x = (float)p.x, y = (float)p.y };
			public static explicit operator BasicPoint(BasicPointF p) => new BasicPoint(p.x, p.y);
			public static BasicPointF operator *(BasicMatrix m, BasicPointF p) => (BasicPointF)m.Transform((BasicPoint)p);
			public static BasicPointF operator +(BasicPointF p, Offset2D o) => new BasicPointF { x = p.x + (float)o.Offset.x, y = p.y + (float)o.Offset.y };
		}

		/// <summary>
		/// An offset in the viewport's pixels.
		/// </summary>
		class Offset2D
		{
			public Offset2D(Viewport2D viewport, BasicPoint offset) { Viewport = viewport; Offset = offset; }
			public Viewport2D Viewport;
			public BasicPoint Offset;
		}

		/// <summary>
		/// A rectangle on the display, from its min to its max corner.
		/// </summary>
		class Rect2D
		{
			public Rect2D(BasicPointF min, BasicPointF max, Viewport2D viewport) { this.min = min; this.max = max; }
			public BasicPointF min;
			public BasicPointF max;
		}

		/// <summary>
		/// A rectangle in the world, from its corner and size, with the rectangle it takes on the display.
		/// </summary>
		class Rect
		{
			public Rect(BasicPointF location, Basic2DSize size) { Location = location; Size = size; }
			public BasicPointF Location;
			public Basic2DSize Size;
			public Rect2D displayRect;

			/// <summary>
			/// The rectangle of the given size centred on the point.
			/// </summary>
			public static Rect Inflate(BasicPointF center, Size size)
				=> new Rect(new BasicPointF { x = center.x - size.Width / 2f, y = center.y - size.Height / 2f }, new Basic2DSize(size.Width, size.Height));

			public bool surrounds(BasicPoint p)
				=> p.x >= Location.x && p.x <= Location.x + Size.Width && p.y >= Location.y && p.y <= Location.y + Size.Height;
		}

		/// <summary>
		/// A marked point the view draws with an arrow and a text, and named settings such as its
		/// text format.
		/// </summary>
		class TrackablePoint
		{
			public TrackablePoint(BasicPoint location, Rect area, object owner) { Location = location; Area = area; Owner = owner; }
			public BasicPoint Location;
			public Rect Area;
			public object Owner;
			public int ArrowSize;
			public string Text;
			public Dictionary<string, Setting> Settings = new Dictionary<string, Setting>();

			public class Setting
			{
				public object Value;
			}

			/// <summary>
			/// Changes the named setting, making it first if it is not there.
			/// </summary>
			public void Replace(string name, Action<Setting> change)
			{
				if (!Settings.TryGetValue(name, out Setting s))
					Settings[name] = s = new Setting();
				change(s);
			}
		}
	}
}
