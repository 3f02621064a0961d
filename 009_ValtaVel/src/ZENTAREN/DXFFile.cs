/*
 * Reads a DXF drawing through the WW.Cad model into the program's geometry and notes, and writes
 * such geometry, points and text back out. Read loads the model, lists its layers and walks its
 * entities. It turns lines, arcs, circles, lightweight polylines, texts and points into objects
 * for GeometryHandler or DataHandler, scaling an inch drawing to millimetres on the way in.
 * Writing runs InitWrite, then any Write method, then FinishWrite, which saves the model to the
 * path given at construction. InitWrite copies the public settings into private fields, so a
 * setting changed after it has no effect until the next InitWrite, except WriteColor, which is
 * stored at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PririRen;
using GarviZo;
using ObveRex;
using WW.Cad.Drawing;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using WW.Drawing;
using WW.Math;
using WW.Math.Geometry;
using Point = GarviZo.BasicPoint;
using Unit = GarviZo.Unit;

namespace ZENTAREN
{
	public partial class DXFFile
	{
		/// <summary>
		/// Read uses this to choose the unit: UnitlessInch and UnitlessMM fix it, while Unitized
		/// leaves it to IsMetric. The write path takes its unit from IsMetric.
		/// </summary>
		public enum UnitOptions
		{
			Unitized,
			UnitlessMM,
			UnitlessInch
		}

		/// <summary>
		/// Set by InitWrite and cleared by FinishWrite; while it is false, FinishWrite writes
		/// nothing and returns false.
		/// </summary>
		private bool _initialized;

		public bool IsMetric { get; set; } = true;

		public UnitOptions UnitStyle { get; set; } = UnitOptions.Unitized;

		public string Name { get; set; }

		public int VersionDXF { get; set; }

		/// <summary>
		/// Key under which a read entity's colour is kept in the geometry's attributes.
		/// </summary>
		public const string DXFColorID = "DXFColor";

		/// <summary>
		/// Key under which a read entity's layer name is kept; WriteSingle looks it up when
		/// PreserveOriginalLayers is on.
		/// </summary>
		public const string DXFLayerID = "DXFLayer";

		/// <summary>
		/// Entities on a layer of exactly this name are skipped whole on reading, and WriteComment
		/// puts its text there.
		/// </summary>
		public const string SuppressLayer = "ignore";

		/// <summary>
		/// Unit of the current read or write, false meaning inches: Read sets it from UnitStyle and
		/// IsMetric, ApplyWriteSettings from IsMetric.
		/// </summary>
		private bool _metric;

		private UnitOptions _unitStyle;

		/// <summary>
		/// The drawing in memory, made fresh by InitWrite or replaced by the file's contents in
		/// Read; the Write methods return false while it is null.
		/// </summary>
		private DxfModel _model;

		private string _filePath;

		/// <summary>
		/// Scale by Unit.Units.inchtomm, set in the static constructor; read geometry of an inch
		/// file goes through it, written geometry through its inverse.
		/// </summary>
		private static BasicMatrix InchToMM;

		private int _version;

		/// <summary>
		/// The caller's WriteTransform as of InitWrite, combined with the inverse inch scale for an
		/// inch file; null means points are written as given.
		/// </summary>
		private BasicMatrix _writeTransform;

		private bool _flattenOnWrite;

		/// <summary>
		/// Default layer for written entities, named by WriteLayer or "0".
		/// </summary>
		private DxfLayer _layer;

		private string _writeLayer;

		private Color _writeColor;

		private double _minimumSegmentLength;

		private bool _explodeGeometry;

		private bool _markClosedPolylines;

		private bool _preserveOriginalLayers;

		/// <summary>
		/// Written geometry whose bounds do not touch this box is dropped; null keeps all.
		/// </summary>
		private BoundingBox _clipBounds;

		/// <summary>
		/// Characters that CleanText removes in addition to the control characters it drops.
		/// </summary>
		private List<char> _controlCharacters;

		/// <summary>
		/// Names of the model's layers, filled by Read before any entity is handled.
		/// </summary>
		private List<string> _layerNames;

		private Point _foundOrigin;

		/// <summary>
		/// Handlers behind the GeometryHandler and DataHandler events; both are invoked with ?., so
		/// having no subscriber is allowed.
		/// </summary>
		private GeometryDelegate _geometryHandler;

		private DataDelegate _dataHandler;

		/// <summary>
		/// The model's layer of that name, made when it is not there yet.
		/// </summary>
		private DxfLayer WriteLayerNamed(string name)
		{
			// Names are compared with ==, so the match is exact and case-sensitive; a new layer is
			// added to the model so later calls find it.
			DxfLayer layer = _model.Layers.Find(l => l.Name == name);
			if (layer == null)
				_model.Layers.Add(layer = new DxfLayer(name));
			return layer;
		}

		/// <summary>
		/// A point as written to the file: through the write transform, as the geometry is.
		/// </summary>
		private WW.Math.Point3D ToPoint3D(Point p)
		{
			if (_writeTransform != null)
				p = _writeTransform.Transform(p);
			return new WW.Math.Point3D(p.x, p.y, p.z);
		}

		/// <summary>
		/// Maps a point from an entity's own coordinate system to world coordinates; a null matrix
		/// leaves it as read.
		/// </summary>
		private static Point ToPoint(WW.Math.Point3D p, BasicMatrix matrixCS2WCS)
		{
			Point point = new Point(p.X, p.Y, p.Z);
			return matrixCS2WCS == null ? point : matrixCS2WCS.Transform(point);
		}

		/// <summary>
		/// Degrees are turned into radians; the point lies in the plane z = center.z, so center
		/// (5,0,2), radius 3 and 90 give about (5,3,2).
		/// </summary>
		private static WW.Math.Point3D OnCircle(Point center, double radius, double degrees)
		{
			double a = degrees * Math.PI / 180;
			return new WW.Math.Point3D(center.x + radius * Math.Cos(a), center.y + radius * Math.Sin(a), center.z);
		}

		/// <summary>
		/// The layer and colour an entity was read with, kept on the geometry made from it.
		/// </summary>
		private Dictionary<string, object> Attributes(DxfEntity entity)
		{
			// Each key is set only when the entity has it, so an entity without its own colour
			// gives no DXFColorID entry.
			Dictionary<string, object> attributes = new Dictionary<string, object>();
			if (entity.Layer != null)
				attributes[DXFLayerID] = entity.Layer.Name;
			if (entity.Color.HasValue)
				attributes[DXFColorID] = GetEntityColor(entity);
			return attributes;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckModel()
		{
			// True once InitWrite has made a model or Read has loaded one.
			return _model != null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RunSafe(Action callback)
		{
			// A broken file stops the read or write and is told to the trace, not to the caller.
			try
			{
				callback();
			}
			catch (Exception ex) when (ex is System.IO.IOException || ex is FormatException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
			{
				System.Diagnostics.Trace.WriteLine("DXF " + _filePath + ": " + ex.Message);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DXFFile(string filePath)
		{
			// Only the path is kept here, and nothing is opened until Read or FinishWrite. Name is
			// the file name without folder or extension, so parts/plate.dxf gives plate.
			_filePath = filePath;
			Name = System.IO.Path.GetFileNameWithoutExtension(filePath);
			_controlCharacters = new List<char>();
			_layerNames = new List<string>();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void WriteGeometry(string filename, List<IBasicGeometry> geometry, bool isInch, int version = 21)
		{
			// The inch flag becomes IsMetric before InitWrite copies it; the boolean results are
			// not passed back, so a failed save shows only in the trace.
			DXFFile file = new DXFFile(filename) { IsMetric = !isInch, VersionDXF = version };
			file.InitWrite();
			file.WriteGeometry(geometry);
			file.FinishWrite();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void WriteGeometry(string filename, IBasicGeometry geometry, bool isInch, int version = 21)
		{
			// Wraps the single geometry in a list and takes the list path.
			WriteGeometry(filename, new List<IBasicGeometry> { geometry }, isInch, version);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool InitWrite()
		{
			// A new model drops anything written since the last InitWrite that was not saved.
			// Settings are copied after it because ApplyWriteSettings adds the write layer to this
			// model.
			CreateModel();
			ApplyWriteSettings();
			_initialized = true;
			return true;
		}

		public BasicMatrix WriteTransform
		{
			get;
			set;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CreateModel()
		{
			// The old default layer belonged to the previous model, so it is cleared until
			// ApplyWriteSettings picks one.
			_model = new DxfModel();
			_layer = null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool FinishWrite()
		{
			// The flag is cleared even when saving fails, so a second FinishWrite returns false
			// until InitWrite runs again; written stays false when RunSafe catches an error.
			if (!_initialized || !CheckModel())
				return false;
			bool written = false;
			RunSafe(() => { WW.Cad.IO.DxfWriter.Write(_filePath, _model); written = true; });
			_initialized = false;
			return written;
		}

		public bool FlattenOnWrite
		{
			get;
			set;
		}

		public bool ExplodeGeometry
		{
			get;
			set;
		}

		public bool MarkClosedPolylines
		{
			get;
			set;
		}

		public double MinimumSegmentLength
		{
			get;
			set;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyWriteSettings()
		{
			// The layout is in millimetres; an inch file is scaled down on the way out.
			_metric = IsMetric;
			_unitStyle = UnitStyle;
			_version = VersionDXF;
			_writeTransform = WriteTransform;
			if (!_metric)
				_writeTransform = _writeTransform == null ? InchToMM.Inverse() : InchToMM.Inverse() * _writeTransform;
			_flattenOnWrite = FlattenOnWrite;
			_explodeGeometry = ExplodeGeometry;
			_markClosedPolylines = MarkClosedPolylines;
			_minimumSegmentLength = MinimumSegmentLength;
			_preserveOriginalLayers = PreserveOriginalLayers;
			_clipBounds = ClipBounds;
			// An empty or null WriteLayer falls back to layer "0". The layer is looked up or added
			// now, so it is in the model even if nothing is written to it.
			_writeLayer = string.IsNullOrEmpty(WriteLayer) ? "0" : WriteLayer;
			_layer = WriteLayerNamed(_writeLayer);
		}

		public string WriteLayer
		{
			get;
			set;
		}

		/// <summary>
		/// Only a setter: the colour goes straight into the field and applies to entities written
		/// after it, with no InitWrite needed. Color.Empty, the default, writes no colour.
		/// </summary>
		public Color WriteColor
		{
			set
			{
				_writeColor = value;
			}
		}

		public bool PreserveOriginalLayers
		{
			get;
			set;
		}

		public bool ForceArcsCCWFromTop
		{
			get;
			set;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WriteSingle(IBasicGeometry geometry)
		{
			// The write transform is applied once to the whole geometry, before its bounds, layer
			// and shape are looked at.
			if (_writeTransform != null)
				geometry = geometry.BuildTransformed(_writeTransform);
			if (_clipBounds != null)
			{
				// Bounds are taken after the transform, so ClipBounds is in the file's units;
				// touching is tested with zero tolerance.
				BoundingBox bounds = new BoundingBox();
				geometry.AddToBounds(bounds);
				if (!bounds.Touches(_clipBounds, 0))
					return;
			}
			DxfLayer layer = _layer;
			// The default layer stays when PreserveOriginalLayers is off or the geometry carries
			// no DXFLayerID string.
			if (_preserveOriginalLayers && geometry is AbstractGeometryAttributeProvider attributed && attributed[DXFLayerID] is string original)
				layer = WriteLayerNamed(original);

			DxfEntity entity = null;
			if (geometry is ICompositeGeometry || geometry is CompositeGeometry)
			{
				// A composite is written piece by piece, or as one polyline when exploding is off.
				List<IBasicGeometry> pieces = ((CompositeGeometry)geometry).Decompose();
				// Pieces are written singly when exploding is on, or when flattening is off and
				// any piece is an arc, because the polyline built below has only straight spans.
				if (_explodeGeometry || _flattenOnWrite == false && pieces.Exists(p => p is IBasicArc))
				{
					// The pieces come from the already transformed composite, so the transform is
					// cleared while they are written to keep it from being applied twice, then
					// restored.
					BasicMatrix keep = _writeTransform;
					_writeTransform = null;
					pieces.ForEach(WriteSingle);
					_writeTransform = keep;
					return;
				}
				// The polyline starts at the first piece's start and gains each piece's end, so n
				// pieces give n+1 vertices, in 2D with z dropped.
				DxfLwPolyline polyline = CreatePolyline(pieces[0].StartPoint);
				foreach (IBasicGeometry piece in pieces)
					polyline.Vertices.Add(new DxfLwPolyline.Vertex(new WW.Math.Point2D(piece.EndPoint.x, piece.EndPoint.y)));
				// Closed only when marking is on and the ends meet within 1e-6. The last vertex
				// then repeats the first and is removed, so four pieces of a square give five
				// vertices, then four.
				polyline.Closed = _markClosedPolylines && pieces[0].StartPoint.SameAs(pieces[pieces.Count - 1].EndPoint, 1e-6);
				if (polyline.Closed)
					polyline.Vertices.RemoveAt(polyline.Vertices.Count - 1);
				// The layer chosen above replaces the default that CreatePolyline set.
				polyline.Layer = layer;
				// Polylines return before the colour step below, so WriteColor is applied only to
				// lines, arcs and circles.
				AddPolyline(polyline);
				return;
			}
			if (geometry is IBasicArc arc && !_flattenOnWrite)
			{
				// DXF arcs run counterclockwise from their start angle; a clockwise arc, whose angles
				// run clockwise about its normal, is written from its end, each angle taken from 360.
				bool ccw = arc.Normal.z >= 0;
				// For example, a clockwise arc with start 30 and end 120 is written from 240 to
				// 330; a circle takes no angles.
				double start = ccw ? arc.StartAngle().DoubleValue : 360 - arc.EndAngle().DoubleValue, end = ccw ? arc.EndAngle().DoubleValue : 360 - arc.StartAngle().DoubleValue;
				entity = arc.IsCircle ? (DxfEntity)new DxfCircle(new WW.Math.Point3D(arc.Center.x, arc.Center.y, arc.Center.z), arc.Radius)
					: new DxfArc(new WW.Math.Point3D(arc.Center.x, arc.Center.y, arc.Center.z), arc.Radius, start, end);
			}
			else if (geometry is IBasicLine || geometry is BasicLine)
			{
				// Lines shorter than MinimumSegmentLength are dropped; with the default 0, none
				// are.
				if (geometry.Length < _minimumSegmentLength)
					return;
				entity = new DxfLine(new WW.Math.Point3D(geometry.StartPoint.x, geometry.StartPoint.y, geometry.StartPoint.z), new WW.Math.Point3D(geometry.EndPoint.x, geometry.EndPoint.y, geometry.EndPoint.z));
			}
			else
			{
				// Any other geometry goes out as the polyline of its tessellation.
				BasicTesselation t = new BasicTesselation();
				geometry.Tessellate(t);
				// A tessellation of fewer than two points cannot make a polyline and is dropped.
				if (t.Points.Count < 2)
					return;
				DxfLwPolyline polyline = CreatePolyline(t.Points[0]);
				for (int i = 1; i < t.Points.Count; i++)
					polyline.Vertices.Add(new DxfLwPolyline.Vertex(new WW.Math.Point2D(t.Points[i].x, t.Points[i].y)));
				polyline.Layer = layer;
				AddPolyline(polyline);
				return;
			}
			entity.Layer = layer;
			// ToArgb packs alpha with red, green and blue; the mask keeps the low 24 bits, the
			// colour without its alpha.
			if (_writeColor != Color.Empty)
				entity.Color = _writeColor.ToArgb() & 0xffffff;
			_model.Entities.Add(entity);
		}

		public BoundingBox ClipBounds
		{
			get;
			set;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteGeometry(List<IBasicGeometry> contour, bool filter = false)
		{
			if (!CheckModel())
				return false;
			(filter ? FilterGeometry(contour) : contour).ForEach(WriteSingle);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<IBasicGeometry> FilterGeometry(List<IBasicGeometry> contour)
		{
			// Pieces of no length are left out.
			return contour.FindAll(g => g != null && g.Length > 0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool AddPolyline(DxfLwPolyline polyline)
		{
			// A polyline of fewer than two vertices has no span and is not added.
			if (polyline.Vertices.Count < 2)
				return false;
			_model.Entities.Add(polyline);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DxfLwPolyline CreatePolyline(Point zeroPoint)
		{
			// Starts on the default layer; callers then set the layer they chose.
			DxfLwPolyline polyline = new DxfLwPolyline { Layer = _layer };
			polyline.Vertices.Add(new DxfLwPolyline.Vertex(new WW.Math.Point2D(zeroPoint.x, zeroPoint.y)));
			return polyline;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteAttribute(string text, Point p)
		{
			if (!CheckModel())
				return false;
			// Text is 2.5 units high and is placed through the write transform, as geometry is.
			_model.Entities.Add(new DxfText(text, ToPoint3D(p), 2.5) { Layer = _layer });
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WritePoint(Point p)
		{
			if (!CheckModel())
				return false;
			_model.Entities.Add(new DxfPoint(ToPoint3D(p)) { Layer = _layer });
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteGeometry(IBasicGeometry g)
		{
			if (!CheckModel())
				return false;
			WriteSingle(g);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteComment(string comment, Point location)
		{
			// Comments go on the layer readers pass over.
			if (!CheckModel())
				return false;
			_model.Entities.Add(new DxfText(comment, ToPoint3D(location), 2.5) { Layer = WriteLayerNamed(SuppressLayer) });
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteNote(Note note)
		{
			// A note without an anchor has no place in the drawing and is not written.
			if (!CheckModel() || note.TextAnchor == null)
				return false;
			// Height is the note font's size, or 2.5 when it has no font; a missing rotation means
			// 0.
			DxfText text = new DxfText(note.Text, ToPoint3D(note.TextAnchor), note.Font == null ? 2.5 : note.Font.Size) { Layer = _layer };
			text.Rotation = note.Rotation == null ? 0 : note.Rotation.DoubleValue;
			// A note of several lines goes out as a multi-line text, its line breaks written \P.
			_model.Entities.Add(note.Text?.Contains("\n") == true ? new DxfMText { Text = note.Text.Replace("\n", "\\P"), InsertionPoint = text.AlignmentPoint1, Height = text.Height, Layer = _layer } : (DxfEntity)text);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private object[] GetEntityData(DxfEntity entity)
		{
			// Data passed to DataHandler for each read entity: its layer name or null, its colour
			// or Color.Empty, then the entity itself.
			return new object[] { entity.Layer?.Name, GetEntityColor(entity), entity };
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadLine(DxfLine line, BasicMatrix matrixCS2WCS)
		{
			// Both ends are mapped to world coordinates, and the line is scaled if the file is in
			// inches before the handler sees it.
			IBasicGeometry g = new Line(new BasicLine(ToPoint(line.Start, matrixCS2WCS), ToPoint(line.End, matrixCS2WCS)), Attributes(line));
			_geometryHandler?.Invoke(ApplyReadTransform(g));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadArc(DxfArc arc, BasicMatrix matrixCS2WCS)
		{
			Point center = new Point(arc.Center.X, arc.Center.Y, arc.Center.Z);
			// Start and end are worked out on the circle in the arc's own coordinates, then mapped
			// like the center, with normal +Z. Center (0,0), radius 10 and angles 0 and 90 give
			// start (10,0) and end (0,10).
			BasicArc a = new BasicArc(ToPoint(arc.Center, matrixCS2WCS), ToPoint(OnCircle(center, arc.Radius, arc.StartAngle), matrixCS2WCS), ToPoint(OnCircle(center, arc.Radius, arc.EndAngle), matrixCS2WCS), BasicVector.UnitZ);
			_geometryHandler?.Invoke(ApplyReadTransform((IBasicGeometry)new Arc(a, Attributes(arc))));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadCircle(DxfCircle circle, BasicMatrix matrixCS2WCS)
		{
			Point center = new Point(circle.Center.X, circle.Center.Y, circle.Center.Z);
			// A circle becomes an arc whose start and end are the same point at angle 0, so it
			// makes a full turn.
			Point start = ToPoint(OnCircle(center, circle.Radius, 0), matrixCS2WCS);
			BasicArc a = new BasicArc(ToPoint(circle.Center, matrixCS2WCS), start, start.Clone(), BasicVector.UnitZ);
			_geometryHandler?.Invoke(ApplyReadTransform((IBasicGeometry)new Arc(a, Attributes(circle))));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadPolyline(DxfEntity poly, IVertex2DCollection coll, BasicMatrix matrixCS2WCS)
		{
			// Each vertex runs to the next (and the last back to the first when closed): straight,
			// or along an arc whose bulge is the tangent of a quarter of its turn.
			List<DxfLwPolyline.Vertex> vertices = (DxfLwPolyline.VertexCollection)coll;
			bool closed = poly is DxfLwPolyline lw && lw.Closed;
			// An open polyline of n vertices gives n−1 spans; a closed one of more than one vertex
			// gives n, the last wrapping back to vertex 0 through the modulo.
			for (int i = 0; i + 1 < vertices.Count || (closed && i < vertices.Count && vertices.Count > 1); i++)
			{
				DxfLwPolyline.Vertex from = vertices[i], to = vertices[(i + 1) % vertices.Count];
				// Vertices are placed at z 0 before being mapped to world coordinates.
				Point a = ToPoint(new WW.Math.Point3D(from.Position.X, from.Position.Y, 0), matrixCS2WCS), b = ToPoint(new WW.Math.Point3D(to.Position.X, to.Position.Y, 0), matrixCS2WCS);
				IBasicGeometry g;
				if (from.Bulge == 0)
					g = new Line(new BasicLine(a, b), Attributes(poly));
				else
				{
					// For example, bulge 1 gives turn π, a half circle: the radius is chord/2 and
					// the center falls on the chord's midpoint.
					double turn = 4 * Math.Atan(from.Bulge), chord = a.DistanceFrom(b), radius = chord / (2 * Math.Sin(Math.Abs(turn) / 2));
					BasicVector along = (b - a).Normalized(), left = BasicVector.UnitZ * along;
					// The center lies off the chord's midpoint along left, at radius·cos(turn/2),
					// on the side given by the bulge's sign.
					double sagittaToCenter = radius * Math.Cos(Math.Abs(turn) / 2) * Math.Sign(from.Bulge);
					Point center = new Point((a.x + b.x) / 2, (a.y + b.y) / 2, a.z) + left * sagittaToCenter;
					// A positive bulge gives normal +Z, a negative one −Z.
					g = new Arc(new BasicArc(center, a, b, from.Bulge > 0 ? BasicVector.UnitZ : -BasicVector.UnitZ), Attributes(poly));
				}
				_geometryHandler?.Invoke(ApplyReadTransform(g));
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void CopyTextStyle(DxfText text, Note note)
		{
			// Font size is the text height, at least 1; the rotation is kept in degrees.
			note.Font = new Font(FontFamily.GenericSansSerif, (float)Math.Max(text.Height, 1));
			note.Rotation = new Unit.Degree(text.Rotation);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string RemoveControlCharacters(string inString)
		{
			// Drops every character for which char.IsControl is true, line breaks included; null
			// stays null.
			return inString == null ? null : new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(inString, c => !char.IsControl(c))));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadText(DxfText text, BasicMatrix matrixCS2WCS)
		{
			// Anchored at the text's first alignment point, mapped to world coordinates.
			Note note = new Note { Text = CleanText(text.Text), TextAnchor = ToPoint(text.AlignmentPoint1, matrixCS2WCS) };
			CopyTextStyle(text, note);
			RaiseNote(note);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Color GetEntityColor(DxfEntity entity)
		{
			// The stored colour gets alpha 255, so it is opaque; an entity with no colour of its
			// own gives Color.Empty.
			return entity.Color.HasValue ? Color.FromArgb(255, Color.FromArgb(entity.Color.Value)) : Color.Empty;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadMText(DxfMText mtext, DxfLeader leader, BasicMatrix matrixCS2WCS)
		{
			// A multi-line text's line breaks are written \P.
			Note note = new Note { Text = CleanText((mtext.Text ?? "").Replace("\\P", "\n")), TextAnchor = ToPoint(mtext.InsertionPoint, matrixCS2WCS), Leader = leader != null };
			note.Font = new Font(FontFamily.GenericSansSerif, (float)Math.Max(mtext.Height, 1));
			RaiseNote(note);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadPoint(DxfPoint text, BasicMatrix matrixCS2WCS)
		{
			// A point marks the drawing's origin.
			FoundOrigin = ToPoint(text.Position, matrixCS2WCS);
			if (!_metric)
				FoundOrigin = InchToMM.Transform(FoundOrigin);
			_foundOrigin = FoundOrigin;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadEntities(DxfEntityCollection entities, BasicMatrix matrixCS2WCS = null)
		{
			foreach (DxfEntity entity in entities)
			{
				// Entities on the suppress layer reach neither handler, not even DataHandler.
				if (entity.Layer != null && entity.Layer.Name == SuppressLayer)
					continue;
				// Types not matched here produce no geometry but still go to DataHandler below.
				switch (entity)
				{
					case DxfLine line: ReadLine(line, matrixCS2WCS); break;
					case DxfArc arc: ReadArc(arc, matrixCS2WCS); break;
					case DxfCircle circle: ReadCircle(circle, matrixCS2WCS); break;
					case DxfLwPolyline polyline: ReadPolyline(polyline, polyline.Vertices, matrixCS2WCS); break;
					case DxfText text: ReadText(text, matrixCS2WCS); break;
					case DxfMText mtext: ReadMText(mtext, null, matrixCS2WCS); break;
					case DxfPoint point: ReadPoint(point, matrixCS2WCS); break;
				}
				// DataHandler gets each entity after its geometry or note is handed on, so a text
				// sends its Note first, then this array.
				_dataHandler?.Invoke(GetEntityData(entity));
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadLayers()
		{
			// Replaces the list with the names of the loaded model's layers.
			_layerNames = _model.Layers.ConvertAll(layer => layer.Name);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Read()
		{
			// A unitized file is in millimetres unless the caller says it is not metric.
			_metric = UnitStyle == UnitOptions.UnitlessInch ? false : UnitStyle == UnitOptions.UnitlessMM ? true : IsMetric;
			bool read = false;
			RunSafe(() =>
			{
				// Anything handed to the handlers before a failure stays delivered; Read then
				// returns false.
				_model = WW.Cad.IO.DxfReader.Read(_filePath);
				ReadLayers();
				ReadEntities(_model.Entities);
				read = true;
			});
			return read;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string DecodeControlCode(string codeString)
		{
			// %%d degree, %%p plus-minus, %%c diameter, %%% percent; the over- and underline
			// switches (%%o, %%u) draw nothing.
			switch (codeString.ToLowerInvariant())
			{
				case "%%d": return "\u00b0";
				case "%%p": return "\u00b1";
				case "%%c": return "\u2300";
				case "%%%": return "%";
				// Any other code, such as %%o, %%u or one with a digit, is removed.
				default: return "";
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string CleanText(string strRaw)
		{
			if (strRaw == null)
				return "";
			// The pattern takes %% and one letter, digit or %, so %%123 loses %%1 and keeps 23.
			string decoded = System.Text.RegularExpressions.Regex.Replace(strRaw, "%%[0-9A-Za-z%]", m => DecodeControlCode(m.Value));
			// \n is kept although it is a control character, so multi-line texts keep their
			// breaks; characters in _controlCharacters and all other control characters are
			// dropped.
			return new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(decoded, c => c == '\n' || !_controlCharacters.Contains(c) && !char.IsControl(c))));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private TGeometry ApplyReadTransform<TGeometry>(TGeometry geometry) where TGeometry : IBasicGeometry
		{
			// Geometry of an inch file is brought to millimetres.
			if (_metric)
				return geometry;
			// The transformed copy is cast back to TGeometry for the caller.
			return (TGeometry)geometry.BuildTransformed(InchToMM);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RaiseNote(Note text)
		{
			// The anchor is scaled as geometry is, and the note is sent alone in a one-element
			// array.
			if (!_metric && text.TextAnchor != null)
				text.TextAnchor = InchToMM.Transform(text.TextAnchor);
			_dataHandler?.Invoke(new object[] { text });
		}

		/// <summary>
		/// Point set by the last point entity read, already in millimetres.
		/// </summary>
		public Point FoundOrigin
		{
			get;
			set;
		}

		/// <summary>
		/// Subscribers get each read geometry already in millimetres, so they must be added before
		/// Read.
		/// </summary>
		public event GeometryDelegate GeometryHandler
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
				_geometryHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
				_geometryHandler -= value;
			}
		}

		/// <summary>
		/// Subscribers get the per-entity arrays from GetEntityData and one-element arrays holding
		/// a Note.
		/// </summary>
		public event DataDelegate DataHandler
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
				_dataHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
				_dataHandler -= value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static DXFFile()
		{
			// Runs once before the class is first used, so every instance shares the same scale.
			InchToMM = BasicMatrix.MakeScale(Unit.Units.inchtomm);
		}

		/// <summary>
		/// Turns what the drawing library draws for an entity into DxfLine objects, passed to the
		/// action with the collector's matrix; dots and shapes are passed over.
		/// </summary>
		private class LineCollector : BaseWireframeGraphicsFactory
		{
			private Action<DxfLine, BasicMatrix> _lineAction;

			private BasicMatrix _matrixCS2WCS;

			private DxfEntity _entity;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public LineCollector(Action<DxfLine, BasicMatrix> action, DxfEntity entity, BasicMatrix matrixCS2WCS)
			{
				_lineAction = action;
				_entity = entity;
				_matrixCS2WCS = matrixCS2WCS;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreateDot(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, Vector4D position)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreateLine(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, Vector4D pos1, Vector4D pos2)
			{
				// Each drawn line of the entity is read as a line on the entity's layer.
				_lineAction(new DxfLine(new WW.Math.Point3D(pos1.X, pos1.Y, pos1.Z), new WW.Math.Point3D(pos2.X, pos2.Y, pos2.Z)) { Layer = _entity.Layer, Color = _entity.Color }, _matrixCS2WCS);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreatePath(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, IList<Polyline4D> polylines, bool addLast, bool closePath)
			{
				AddPolylines(polylines);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreatePathAsOne(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, IList<Polyline4D> polylines, bool addLast, bool closePath)
			{
				AddPolylines(polylines);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreateShape(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, IShape4D shape)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void AddPolylines(IList<Polyline4D> polylines)
			{
				// A polyline of n points gives n−1 lines, from each point to the next.
				foreach (Polyline4D polyline in polylines)
					for (int i = 0; i + 1 < polyline.Count; i++)
						CreateLine(_entity, null, default(WW.Drawing.ArgbColor), false, polyline[i], polyline[i + 1]);
			}
		}
	}
}
