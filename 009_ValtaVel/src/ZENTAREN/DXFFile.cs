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
		/// Unitized writes units into the file; the two unitless options pick which unit the
		/// coordinates stand for when the file carries none.
		/// </summary>
		public enum UnitOptions
		{
			Unitized,
			UnitlessMM,
			UnitlessInch
		}

		private bool _initialized;

		/// <summary>
		/// Metric by default, so a caller that never sets this is working in millimetres.
		/// </summary>
		public bool IsMetric { get; set; } = true;

		public UnitOptions UnitStyle { get; set; } = UnitOptions.Unitized;

		public string Name { get; set; }

		public int VersionDXF { get; set; }

		/// <summary>
		/// These are compile-time constants, so their values are copied into any calling assembly,
		/// and changing one means rebuilding those callers too.
		/// </summary>
		public const string DXFColorID = "DXFColor";

		public const string DXFLayerID = "DXFLayer";

		/// <summary>
		/// Keep this text unchanged unless every place that compares layer names against it is
		/// changed with it.
		/// </summary>
		public const string SuppressLayer = "ignore";

		private bool _metric;

		private UnitOptions _unitStyle;

		private DxfModel _model;

		private string _filePath;

		/// <summary>
		/// Static and shared by all instances, so it must never be modified in place. It is set
		/// once in the static constructor.
		/// </summary>
		private static BasicMatrix InchToMM;

		private int _version;

		private BasicMatrix _writeTransform;

		private bool _flattenOnWrite;

		private DxfLayer _layer;

		private string _writeLayer;

		private Color _writeColor;

		private double _minimumSegmentLength;

		private bool _explodeGeometry;

		private bool _markClosedPolylines;

		private bool _preserveOriginalLayers;

		private BoundingBox _clipBounds;

		private List<char> _controlCharacters;

		private List<string> _layerNames;

		private Point _foundOrigin;

		private GeometryDelegate _geometryHandler;

		private DataDelegate _dataHandler;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool CheckModel()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RunSafe(Action callback)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DXFFile(string filePath)
		{
		}

		/// <summary>
		/// The default version is fixed into each call site when that call is compiled, so changing
		/// it here does not reach already built callers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void WriteGeometry(string filename, List<IBasicGeometry> geometry, bool isInch, int version = 21)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void WriteGeometry(string filename, IBasicGeometry geometry, bool isInch, int version = 21)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool InitWrite()
		{
			return true;
		}

		/// <summary>
		/// An auto-property has its own hidden backing field, so setting this does not change
		/// _writeTransform, and the same holds for the other auto-properties beside their
		/// like-named fields.
		/// </summary>
		public BasicMatrix WriteTransform
		{
			get;
			set;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CreateModel()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool FinishWrite()
		{
			return true;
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
		}

		public string WriteLayer
		{
			get;
			set;
		}

		/// <summary>
		/// This property is write-only: the value goes to _writeColor and cannot be read back
		/// through the property.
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
		}

		public BoundingBox ClipBounds
		{
			get;
			set;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteGeometry(List<IBasicGeometry> contour, bool filter = false)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<IBasicGeometry> FilterGeometry(List<IBasicGeometry> contour)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool AddPolyline(DxfLwPolyline polyline)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DxfLwPolyline CreatePolyline(Point zeroPoint)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteAttribute(string text, Point p)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WritePoint(Point p)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteGeometry(IBasicGeometry g)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteComment(string comment, Point location)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteNote(Note note)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private object[] GetEntityData(DxfEntity entity)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadLine(DxfLine line, BasicMatrix matrixCS2WCS)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadArc(DxfArc arc, BasicMatrix matrixCS2WCS)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadCircle(DxfCircle circle, BasicMatrix matrixCS2WCS)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadPolyline(DxfEntity poly, IVertex2DCollection coll, BasicMatrix matrixCS2WCS)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void CopyTextStyle(DxfText text, Note note)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string RemoveControlCharacters(string inString)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadText(DxfText text, BasicMatrix matrixCS2WCS)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Color GetEntityColor(DxfEntity entity)
		{
			return default(Color);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadMText(DxfMText mtext, DxfLeader leader, BasicMatrix matrixCS2WCS)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadPoint(DxfPoint text, BasicMatrix matrixCS2WCS)
		{
		}

		/// <summary>
		/// A null matrix is the default, for callers that pass no coordinate-system transform.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadEntities(DxfEntityCollection entities, BasicMatrix matrixCS2WCS = null)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadLayers()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Read()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string DecodeControlCode(string codeString)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string CleanText(string strRaw)
		{
			return null;
		}

		/// <summary>
		/// The constraint lets callers get back the same concrete geometry type they pass in,
		/// without a cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private TGeometry ApplyReadTransform<TGeometry>(TGeometry geometry) where TGeometry : IBasicGeometry
		{
			return default(TGeometry);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RaiseNote(Note text)
		{
		}

		public Point FoundOrigin
		{
			get;
			set;
		}

		public event GeometryDelegate GeometryHandler
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		public event DataDelegate DataHandler
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// The runtime runs this once, before the type is first used, so InchToMM is ready before
		/// any instance or static method needs it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static DXFFile()
		{
			// This is a uniform scale by the inch-to-millimetre factor, so 2 inches in each axis
			// become 2 × that factor in millimetres.
			InchToMM = BasicMatrix.MakeScale(Unit.Units.inchtomm);
		}

		/// <summary>
		/// This subclasses the WW.Cad wireframe factory so that an entity's drawing output can be
		/// collected, rather than drawn, and handed to the stored line action with the entity's
		/// coordinate-system matrix.
		/// </summary>
		private class LineCollector : BaseWireframeGraphicsFactory
		{
			private Action<DxfLine, BasicMatrix> _lineAction;

			private BasicMatrix _matrixCS2WCS;

			private DxfEntity _entity;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public LineCollector(Action<DxfLine, BasicMatrix> action, DxfEntity entity, BasicMatrix matrixCS2WCS)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreateDot(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, Vector4D position)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreateLine(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, Vector4D pos1, Vector4D pos2)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreatePath(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, IList<Polyline4D> polylines, bool addLast, bool closePath)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreatePathAsOne(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, IList<Polyline4D> polylines, bool addLast, bool closePath)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void CreateShape(DxfEntity entity, DrawContext.Wireframe r, WW.Drawing.ArgbColor argbColor, bool argbColorIsAuto, IShape4D shape)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void AddPolylines(IList<Polyline4D> polylines)
			{
			}
		}
	}
}
