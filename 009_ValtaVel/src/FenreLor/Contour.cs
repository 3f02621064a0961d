using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using PririRen;
using GarviZo;
using GarviZo.Unit;
using CalvoTia;
using ValtaVel;

namespace FenreLor
{
	/// <summary>
	/// A closed outline made of connected geometry (lines and arcs), with the transform it is being
	/// dragged by. Base of the nesting contours and target geometries.
	/// </summary>
	public partial class Contour
	{
		protected List<IBasicGeometry> geometries = new List<IBasicGeometry>();
		protected BoundingBox bounds;

		public Contour() { }

		public Contour(List<IBasicGeometry> contourElements)
		{
			geometries = contourElements ?? new List<IBasicGeometry>();
			AdoptElements();
		}

		/// <summary>
		/// Copies the outline of another contour; the geometry elements are cloned.
		/// </summary>
		/// <summary>
		/// A circular contour about the centre.
		/// </summary>
		public static Contour Circle(BasicPoint center, double radius)
		{
			return new Contour(new List<IBasicGeometry> { new BasicCircle(center, radius) });
		}

		/// <summary>
		/// Whether the point lies inside the contour's outline (its elements tessellated in turn).
		/// </summary>
		public bool Contains(BasicPoint point)
		{
			var outline = new BasicTesselation();
			foreach (IBasicGeometry element in Geometries)
				element.Tessellate(outline);
			return BasicL2D.InPolygon(outline.Points, point);
		}

		public Contour(Contour cloned)
		{
			geometries = cloned.geometries.Select(g => g.Clone()).ToList();
			Color = cloned.Color;
			AdoptElements();
		}

		/// <summary>
		/// Tells each element which contour it belongs to and its index there.
		/// </summary>
		protected void AdoptElements()
		{
			for (int i = 0; i < geometries.Count; i++)
			{
				geometries[i].ParentContour = this;
				geometries[i].ContourIndex = i;
			}
		}

		/// <summary>
		/// Not written to XML (its elements are interfaces); the stored form of a contour is its
		/// outline points.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public List<IBasicGeometry> Geometries { get { return geometries; } set { geometries = value; AdoptElements(); ResetBoundingBox(); } }

		public virtual Color Color { get; set; }

		/// <summary>
		/// The transform applied while the contour is moved; ApplyWorkingTransform bakes it into the geometry.
		/// </summary>
		public virtual BasicMatrix WorkingTransform { get; set; }

		/// <summary>
		/// Bounds of the outline, computed on first use after a change.
		/// </summary>
		public virtual BoundingBox WorkingBounds
		{
			get
			{
				if (bounds == null)
					CalcBounds();
				return bounds;
			}
		}

		public BoundingBox Bounds { get { return WorkingBounds; } }

		protected virtual void CalcBounds()
		{
			bounds = new BoundingBox();
			foreach (IBasicGeometry g in geometries)
				g.AddToBounds(bounds);
		}

		public virtual void ResetBoundingBox() { bounds = null; }

		/// <summary>
		/// Area enclosed by the outline, from the polyline of its tessellation (shoelace formula).
		/// </summary>
		public double Area
		{
			get
			{
				List<BasicPoint> pts = Polygon();
				double a = 0;
				for (int i = 0; i < pts.Count; i++)
				{
					BasicPoint p = pts[i], q = pts[(i + 1) % pts.Count];
					a += p.x * q.y - q.x * p.y;
				}
				return Math.Abs(a) / 2;
			}
		}

		public virtual UnitArea<Millimeter> GetArea(bool includeHoleArea = false) { return new UnitArea<Millimeter>(Area); }

		public virtual void AddSubcontour(Contour subContour, bool applyCoordinateSystem = false)
		{
			geometries.AddRange(subContour.geometries);
			AdoptElements();
			ResetBoundingBox();
		}

		/// <summary>
		/// The element nearest to the pick, with its distance.
		/// </summary>
		public virtual IBasicGeometry PickEntity(BasicPickVector pick, bool excludeHoles, out double distance)
		{
			distance = double.MaxValue;
			IBasicGeometry best = null;
			foreach (IBasicGeometry g in geometries)
			{
				BasicPoint p = pick.startingPoint;
				double d = g.ParametricPoint(g.GetParameter(ref p, true)).DistanceFrom(pick.startingPoint);
				if (d < distance) { distance = d; best = g; }
			}
			return best;
		}

		/// <summary>
		/// The elements move, and with them the outline vertices (once read, or restored without
		/// elements), the holes and the sub-contours, so that what is saved and hit-tested stands where the part does.
		/// </summary>
		public virtual void Transform(BasicMatrix xform)
		{
			geometries = geometries.Select(g => g.BuildTransformed(xform)).ToList();
			AdoptElements();
			if (outline != null)
				outline = outline.ConvertAll<BasicPoint>(p => xform.Transform(p)).BuildPointList();
			holes?.ForEach(hole => hole.Transform(xform));
			subs?.ForEach(sub => sub.Transform(xform));
			ResetBoundingBox();
		}

		public virtual void ApplyWorkingTransform()
		{
			if (WorkingTransform != null)
				Transform(WorkingTransform);
			WorkingTransform = null;
		}

		public virtual void CommitTransform() { ApplyWorkingTransform(); }

		public virtual void UndoTransform() { WorkingTransform = null; }

		public virtual void StartTransaction(CompositeStateChange changeList) { }

		public virtual void EndTransaction() { }

		public virtual bool Update(AbstractStateChange change) { return false; }

		public virtual bool Revert(AbstractStateChange change) { return false; }

		public virtual bool Repeat(ref AbstractStateChange change) { return Update(change); }

		public virtual void CancelNullTransactions() { }

		public virtual void GetInfo(ref Dictionary<string, object> info)
		{
			info["Area"] = Area;
		}

		public virtual Contour DeepCopy() { return new Contour(this); }

		public virtual void Render(IGeometryRenderer renderer)
		{
			Render(renderer, false, true, false);
		}

		public virtual void Render(IGeometryRenderer renderer, bool selected, bool finalPosition, bool margins)
		{
			renderer.SetColor(Color);
			foreach (IBasicGeometry g in geometries)
				renderer.Render(g);
		}

		/// <summary>
		/// Fills the outline polygon (its tessellation) in the given colour.
		/// </summary>
		public virtual void RenderFill(IGeometryRenderer renderer, Color color)
		{
			renderer.SetColor(color);
			renderer.Render(Polygon());
		}

		private List<BasicPoint> Polygon()
		{
			List<BasicPoint> pts = new List<BasicPoint>();
			foreach (IBasicGeometry g in geometries)
			{
				BasicTesselation t = new BasicTesselation();
				g.Tessellate(t);
				pts.AddRange(t.Points);
			}
			return pts;
		}
	}
}
