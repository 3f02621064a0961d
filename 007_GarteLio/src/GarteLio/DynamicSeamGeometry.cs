using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xaml;

using GarviZo;
using PririRen;
using GarviZo.Unit;
using ObveRex;
using FenreLor;
using ValtaVel;
using System.Collections.Immutable;

namespace GarteLio
{
	/// <summary>
	/// Basically a DrawnLayer that can be transformed by the user.  It is a CompositeGeometry because it must display different things when it
	/// is selected and derived classes are bound in XAML.
	/// 
	/// </summary>
	public partial class DynamicSeamGeometry : CompositeGeometry, IRenderableBasicGeometry
	{
		public string					SeamID {get; set;}

		[XmlIgnore()]
		public BasicMatrix				WorkingTransform {get; set;}

		/// <summary>
		/// Internally, the creation parameters are put through a final, parameterized transform.  Thus the geometry is different
		/// than the parameters - it is the geometry in the SeamLayout that is in global units.
		/// </summary>
		DynamicSeamParameters			parameters;
		public DynamicSeamParameters	CreationParameters { get => parameters; set { parameters = value; } }
		public new SeamNestContour		Owner	     { get { return (SeamNestContour)base.Owner; } }	// No Set needed due to base

		#region constructors

		public DynamicSeamGeometry()
			: base()
		{
		}

		public DynamicSeamGeometry(DynamicSeamParameters creationParameters, IBasicGeometry g)
		{
			parameters = creationParameters;
			if(g != null)
				Add(g);
		}

		public DynamicSeamGeometry(DynamicSeamParameters creationParameters, IBasicGeometry g, BasicMatrix workingTransform)
		{
			parameters = creationParameters;
			if(g != null)
				Add(g);
			WorkingTransform = workingTransform;
		}

		public DynamicSeamGeometry(DynamicSeamParameters creationParameters, bool withSnap = false)
		{
			// This constructor should only be used for graphic construction, but may be use within the thread

			parameters = creationParameters;
			Rebuild(withSnap);
		}
		
		public DynamicSeamGeometry(DynamicSeamGeometry dsg)
			: base()
		{
			// This constructor allows us to revert the layer to its initial state.

			parameters = dsg.CreationParameters;
			Rebuild(false);
		}
		#endregion

		/// <summary>
		/// The built geometries belong to their callers and the seam keeps none, so only the cached
		/// snap points go.
		/// </summary>
		public void DestroyRenderedGeometry()
		{
			SnapPoints = null;
		}

		/// <summary>
		/// Creator of the seam geometry from the seam parameters.
		/// </summary>
		CompositeGeometry CreateSeamGeometry(DynamicSeamParameters seamParameters, TParameter extent, bool withSnap)
		{
			// The size is cloned so the factory call below cannot alter the caller's parameters;
			// TangentialLambda on the other hand is overwritten in place when the world defines
			// it.
			TParameter toothSizeToUse = (TParameter)seamParameters.Size.Clone();
			double plateThickness = seamParameters.PlateThickness;
			var world = World.WorkingWorld;
			if (world != null)
			{
				// World parameters, when present, take precedence over the values carried in the
				// seam parameters.
				if (world.WorldParameters.TryGetValue("Seam Plate Thickness", out var v))
					plateThickness = v.numericValue;
				if (world.WorldParameters.TryGetValue("Seam Tangent Lambda", out var vLD))
					seamParameters.TangentialLambda = vLD.numericValue;
			}

			// Currently, seams are created about zero length - they are translated later to the correct location.  This is fine and fast when unered but it creates too many
			// inferences when in edit mode
			CompositeGeometry g = SeamFactory.CreateSeam((double)seamParameters.StudCount, plateThickness, toothSizeToUse, seamParameters.PlateWidth, (seamParameters.Language == "en-US" ? OrdinateConvention.EnglishDeprecated : OrdinateConvention.Metric), extent.value, false, seamParameters.TangentialLambda);
			
			return g;
		}

		/// <summary>
		/// Rebuild, somewhat more complicated than you probably imagine.
		/// <see cref="DynamicSeamGeometry.WorkingTransform"/>
		/// </summary>
		public void Rebuild(bool withSnap = false)
		{
			bool			newStyle = true;
			CompositeGeometry	g;

			if(parameters == null)
			{
				Debug.WriteLine("null DSGP");
				return;
			}

			// The extent is half of the relative parameter range; the mirrored half is built from
			// the reciprocal of the end point.
			g = CreateSeamGeometry(parameters, new TParameter(.5, TType.Relative), withSnap);
			if(g == null)
			{
				Debug.WriteLine("No Seam Geometry");
				return;
			}

			// A working transform replaces all of the end point, extension and mirroring logic
			// below.
			if(WorkingTransform != null)
			{
				g.Transform(WorkingTransform);
			}
			else
			{
				if(parameters != null)						// If the parameters exist - we need to use them
				{
					TParameter	endPoint = null;
					BasicVector	tangentDisplacement = null;

					if(newStyle == true)
					{
						if(parameters.EndPoint != null)
						{
							// endPoint is taken from the parameters and the first half is clipped
							// to it.
							endPoint = parameters.EndPoint;
							if(endPoint != null)
							{
								g[0] = g[0].Clip(TParameter.Zero, endPoint);
							}
						}

						if(parameters.ExtensionVector != null && parameters.ExtensionVector.magnitude > 0.000001)
							tangentDisplacement = parameters.ExtensionVector.GetUnit()*(endPoint - TParameter.Zero).arc;

						// The mirrored half is reversed so that it runs in the same direction as
						// the first half. With a tangent displacement it is moved by that vector
						// and inserted at index 0 instead of being appended.
						if(HasMirroredHalf())
						{
							if(CreateSeamGeometry(parameters, endPoint.Reciprocal(), withSnap) is CompositeGeometry g2)
							{
								g2.Reverse();
								if(tangentDisplacement == null)
									g.Add(g2);
								else
								{
									g2.Transform(new BasicMatrix(Translation.FromVector(tangentDisplacement)));
									g.Add(g2, 0);
								}
							}
							else
							{
								Debug.WriteLine("No Seam Geometry");
								return;
							}
						}
					}
				}
			}

			// This must run before Clear, because g[0] is still a separate geometry here and its
			// displacement path is written directly.
			EnsureDisplacementPath(g);			// We want our own seam displacements (useful to some graphics backends and we may wish to use them someday for rigid geometrtic algorithms)
			Clear();
			Add(g);
			// Removing and re-adding the seam makes the owner re-sort and invalidate its members;
			// when Owner is null both calls are skipped.
			Owner?.RemoveSeam(this);
			Owner?.AddSeam(this);		// InvalidateGeometry must be called on any that are around, and then they will all resort themselves.
		}

		/// <summary>
		/// Ensure that the DisplacementPath is present and is the same as our own seam displacements.
		/// </summary>
		void EnsureDisplacementPath(CompositeGeometry g)
		{
			// This assumes the first child is a RationalBezierCurve; any other type throws here.
			RationalBezierCurve rbc = (RationalBezierCurve)g[0];
			RationalBezierCurve2D	dp;
			int		i;
			double	d;
			TParameter	uStart = g[0].DisplacementPath?.TzGet(g[0].DisplacementPath.find_Closest_T(rbc.Lo.Yx)) ?? TParameter.Zero;
			double	totalArc = ((TParameter)(rbc.Hi - rbc.Lo)).arc;

			if(g[0].DisplacementPath == null)
				g[0].DisplacementPath = new RationalBezierCurve2D(rbc.Degree, null);

			dp = g[0].DisplacementPath;
			// One vertex is written per control point (Degree+1 in total). For degree 1, d is 0
			// then 1; otherwise it follows sin(i/Degree·π/2), so a cubic gives 0, 0.5, 0.866 and 1
			// times totalArc.
			for(i = 0; i <= rbc.Degree; i++)
			{
				if(rbc.Degree == 1)
					d = ((double)i);
				else
					d = Math.Sin(((double)i / (double)rbc.Degree) * Math.PI/2.0);	// For a Cubic (rbc.Degree == 3), rbc.Degree+1 is 4, and aside from the fencepost effect,  I want a tortion at the ends
				
				dp.pB[i] = new BasicCurveVertex2D(uStart,
												  new BasicPlane(new BasicPoint(d * totalArc, 0), Angle.North), new BasicPlane(0, 1));
			}
			dp.BreakWeights();
		}

		public override IBasicGeometry Clone()
		{
			int	i;
			// The children are shared with the source rather than deep-copied. The constructor
			// used here does not rebuild, so only the copied items are held.
			var s = new DynamicSeamGeometry(CreationParameters != null ? CreationParameters : parameters, null);
			
			s.Capacity = Count;
			for(i = 0; i < Count; i++)
				s.Add(this[i]);

			return s;
		}

		public void Render(IGeometryRenderer renderer) => renderer.RenderMe(this);

		/// <summary>
		/// A square handle at each end of the seam.
		/// </summary>
		public void RenderHandle(IGeometryRenderer obj, int dynamicHandleSize)
		{
			if (Count == 0)
				return;
			obj.Render(this[0].StartPoint, dynamicHandleSize, ValtaVel.Styles.PointStyle.Square);
			obj.Render(this[Count - 1].EndPoint, dynamicHandleSize, ValtaVel.Styles.PointStyle.Square);
		}

		/// <summary>
		/// This is for NestEditing
		/// </summary>
		List<BasicPoint>	SnapPoints;

		BasicMatrix	GetPickTransform(FenreLor.Pick pick, NestContour nestContour)
		{
			// The offset is measured from the lower corner of the contour's available zone, so the
			// snap points are placed relative to that zone.
			TranslateTransform	tt = new TranslateTransform(pick.worldPosition.x - nestContour.availableZone.min.x, pick.worldPosition.y - nestContour.availableZone.min.y);
			Matrix				m = tt.Value;

			return new BasicMatrix(new Matrix3D(m.M11, m.M12, 0, 0, m.M21, m.M22, 0, 0, 0, 0, 1, 0, m.OffsetX, m.OffsetY, 0, 1));
		}		

		public void DrawSnapPoints(FenreLor.Pick hoverPick, ValtaVel.D3DView obj, ValtaVel.Camera camera, NestContour nestContour)
		{
			int			zi;
			TextFormat	tf = obj.textFormats[CoincidenceType.ccatIntercept];
			BasicMatrix m = GetPickTransform(hoverPick, nestContour);
			double		length = (camera.pViewport2D.BottomRight.Yx - camera.pViewport2D.TopLeft.Yx).magnitude;
			int			iLength = (int)length;
			Size		wsize = new Size(iLength, iLength);

			// The snap points are computed once and reused on later hovers, so a change to the
			// endpoint-snap preference only takes effect for a new instance.
			if(SnapPoints == null)			// Cache
				SnapPoints = new List<BasicPoint>(GetHoleSnapPoints(Preferences.Me.EndpointSnap));

			for(zi = 0; zi < SnapPoints.Count; zi++)
			{
				BasicPointF	spLocation = (BasicPointF)SnapPoints[zi];

				spLocation = m*spLocation;


				// A point is shown only when the hover position falls within the viewport-diagonal
				// length of it.
				if(Rect.Inflate(spLocation, wsize).surrounds(hoverPick.worldPosition))
				{
					Rect ourRect = new Rect(spLocation, new Basic2DSize(6, 6));		// Internal, we will correct this a moment from now

					ourRect.displayRect = new Rect2D(spLocation, spLocation, null);
					ourRect.displayRect.min += new Offset2D(camera.pViewport2D, new BasicPoint(-4, -4));
					ourRect.displayRect.max += new Offset2D(camera.pViewport2D, new BasicPoint(+4, +4));

					TrackablePoint tp = new TrackablePoint((BasicPoint)spLocation, ourRect, null);
					tp.ArrowSize = 4;
					tp.Text = "Snap Point";
					tp.Replace("TextFormat", c => c.Value = tf);

					if(tp != null)
						hoverPick.jigHandleRenderer.Add(tp);
				}
			}
		}

		#region Render Piecemeal

		/// <summary>
		/// Build the buffers for rendering, might as well just do the whole thing
		/// </summary>
		public RenderedGeometry BuildNormalGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
			=> BuildSeamGeometry(pickVector, renderer);

		public RenderedGeometry BuildHoverGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
			=> BuildSeamGeometry(pickVector, renderer);

		public RenderedGeometry BuildSelectedGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
			=> BuildSeamGeometry(pickVector, renderer);

		#endregion


		void AttachPick(IBasicGeometry geometry) => geometry.pick = (PickMethod)((hit, view, options) =>
		{
			var camera = hit.renderer.perspectiveView.camera;

			return new Pick
			{
				world = wParent,
				worldPosition = ((BasicCurve2D)this[0]).closest_To_RawPoint_Finite(camera.WorldToEye(camera.EyeToWorld(hit.worldPosition)).Yx)
			};
		});
	}
}
