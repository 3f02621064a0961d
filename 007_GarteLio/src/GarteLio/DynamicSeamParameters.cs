/*
 * Holds the settings of one dynamic seam on a SeamNestContour and answers geometric questions from
 * them. The seam's source geometry and optional target geometry are kept both as object references
 * and as indices into OwnerContour.Geometries, and the serialized form carries the indices, with
 * the colour as an ARGB integer. Most property setters store the value and then raise
 * SeamParametersChanged. OwnerContour is normally set through SeamSourceGeometry or
 * SetSeamLocation, and it has to be set before the target, index, location, margin and hole
 * members run, because they all index into its Geometries. Terminator and TerminationTarget decide
 * whether the seam ends at a picked target point or runs along the target geometry.
 */
using PririRen;
using GarviZo;
using ObveRex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Unit = GarviZo.Unit;

namespace GarteLio
{
    public class DynamicSeamParameters
    {
        #region Enums

        public enum Style
        {
            Straight, Euro
        }

        public enum SeamAngleType
        {
            Perpendicular,
            Bisect,
            Parallel
        }

        /// <summary>
        /// Flag values, so Both is Start | End and a test such as (Snapping &amp;
        /// SnappingTypes.End) != 0 is true for both End and Both.
        /// </summary>
        [Flags]
        public enum SnappingTypes
        {
            None = 0,
            Start = 1,
            End = 2,
            Both = 3
        }

        public enum TerminatorType
        {
            Natural,
            Target
        }

        #endregion

        #region Events

        public delegate void OnSeamParametersChanged();

        public event OnSeamParametersChanged SeamParametersChanged;

        /// <summary>
        /// The null check skips the call when nothing is subscribed, so raising the event on an
        /// instance with no listeners does nothing.
        /// </summary>
        protected void FireSeamParametersChanged()
        {
            if (SeamParametersChanged != null)
            {
                SeamParametersChanged();
            }
        }

        #endregion

        #region Fields

        private string seamID;

        private Color seamColor;

        public bool snapEndpoints = false;

        public bool enableSnapMarginPoints;

        /// <summary>
        /// Default 5 mm. GetStartMargin and GetEndMargin pass it as the margin distance, and
        /// GetSeamLocationT passes it to GetCumulative.
        /// </summary>
        public GarviZo.Unit.Millimeter snapPointDistance = new GarviZo.Unit.Millimeter(5);

        public bool enableSnapHole;

        /// <summary>
        /// Default 20 mm. GetHole starts from this value and only replaces it with a shorter
        /// measured distance.
        /// </summary>
        public GarviZo.Unit.Millimeter snapHoleDistance = new GarviZo.Unit.Millimeter(20);

        public SeamAngleType seamAngleType = SeamAngleType.Perpendicular;

        public Style style = Style.Straight;

        public Unit.Millimeter euroEntryLineLength = new Unit.Millimeter(0);

        public Unit.Millimeter euroEntryArcRadius = new Unit.Millimeter(0);

        [XmlIgnore]
        private SnappingTypes _snappingType = SnappingTypes.None;

        private IBasicGeometry _seamSourceGeometry;

        private IBasicGeometry _targetSourceGeometry;

        /// <summary>
        /// Tolerance for the point intersection tests and the final GetCumulative call in GetHole;
        /// it is not serialized, but the copy constructor carries it over.
        /// </summary>
        [XmlIgnore]
        public double snapTolerance;

        [XmlIgnore]
        public bool editing;

        [XmlIgnore]
        public int activeView = 0;

        /// <summary>
        /// In GetHole this decides whether the hole distance is measured to the source geometry's
        /// end (true) or start (false), and together with snapEndpoints it enables the
        /// target-margin checks.
        /// </summary>
        [XmlIgnore]
        public bool holeSnapsOnTarget;

        /// <summary>
        /// -1 means no geometry has been picked. These indices are what gets serialized in place of
        /// the geometry references.
        /// </summary>
        private int _seamSourceGeometryIndex = -1;
        private int _targetSourceGeometryIndex = -1;
        private bool _isSnapped = true;

        #endregion

        #region Constructors

        public DynamicSeamParameters()
        {

        }



        /// <summary>
        /// Copies the settings and the view and editing state. OwnerContour, the source geometries,
        /// their indices, the picked parameters, IsSnapped and the seam-plate values keep their
        /// defaults. SeamID, Color and Snapping go through their setters, but the new object has no
        /// subscribers yet, so no event is seen.
        /// </summary>
        public DynamicSeamParameters(DynamicSeamParameters seamParams)
        {
            SeamID = seamParams.SeamID;
            Color = seamParams.Color;
            snapEndpoints = seamParams.snapEndpoints;
            enableSnapMarginPoints = seamParams.enableSnapMarginPoints;
            snapPointDistance = seamParams.snapPointDistance;
            enableSnapHole = seamParams.enableSnapHole;
            snapHoleDistance = seamParams.snapHoleDistance;
            seamAngleType = seamParams.seamAngleType;
            style = seamParams.style;
            euroEntryLineLength = seamParams.euroEntryLineLength;
            euroEntryArcRadius = seamParams.euroEntryArcRadius;
            Snapping = seamParams.Snapping;
            snapTolerance = seamParams.snapTolerance;
            editing = seamParams.editing;
            activeView = seamParams.activeView;
            holeSnapsOnTarget = seamParams.holeSnapsOnTarget;
        }

        #endregion

        #region Properties

        public string SeamID 
        {
            get
            {
                return seamID;
            }

            // Raises SeamParametersChanged on every assignment, even when the value is unchanged;
            // the other notifying setters behave the same way.
            set
            {
                seamID=value;
                FireSeamParametersChanged();
            }
        }

        [XmlIgnore]
        public Color Color 
        {
            get
            {
                return seamColor;
            }
            set
            {
                seamColor=value;
                FireSeamParametersChanged();
            }
        }

        /// <summary>
        /// Serializes the colour as the decimal string of its ARGB integer, for example Color.Red
        /// becomes "-65536". On read, a null string converts to 0, which is transparent black, and
        /// a non-numeric string throws FormatException.
        /// </summary>
        [XmlElement("Color")]
        public string XMLColor
        {
            get
            {
                return Color.ToArgb().ToString();
            }
            set
            {
                Color = System.Drawing.Color.FromArgb(System.Convert.ToInt32(value));
            }
        }

        [XmlIgnore]
        public SnappingTypes Snapping 
        {
            get
            {
                return _snappingType;
            }
            set
            {
                _snappingType=value;
                FireSeamParametersChanged();
            }
        }

        /// <summary>
        /// The getter returns the stored pick. The setter re-resolves the source geometry from
        /// OwnerContour and SeamSourceGeometryIndex, so both must be valid first, and it raises the
        /// event twice: once inside SeamSourceGeometry and once here.
        /// </summary>
        public Unit.TParameter SeamLocationT 
        {
            get
            {
                return PickedSeamLocationT;
            }

            set
            {
                SetSeamLocation(OwnerContour.Geometries[SeamSourceGeometryIndex], value);
                FireSeamParametersChanged();
            }
        }

        public Unit.TParameter TargetLocationT
        {
            get
            {
                return PickedTargetLocationT;
            }
            set
            {
                SetTargetLocation(OwnerContour.Geometries[TargetSourceGeometryIndex], value);
                FireSeamParametersChanged();
            }
        }

        [XmlIgnore]
        public SeamNestContour OwnerContour { get; set; }

        /// <summary>
        /// GetSeamHoleDist treats this value as a fraction of the source geometry's length, where 0
        /// is the geometry's start and 1 its end.
        /// </summary>
        [XmlIgnore]
        public Unit.TParameter PickedSeamLocationT { get; set; } = new Unit.TParameter(0);

        [XmlIgnore]
        public Unit.TParameter PickedTargetLocationT { get; set; } = new Unit.TParameter(0);

        /// <summary>
        /// Natural is the default. Target applies only when a target geometry exists, it shares a
        /// parent contour with the seam source, and one of the ContourIndex conditions below holds.
        /// Even then it applies only if the target point (the target geometry at TargetLocationT)
        /// gives no intersection parameter on the seam source. A null seam source with a non-null
        /// target throws.
        /// </summary>
        public TerminatorType Terminator 
        { 
            get 
            {
                TerminatorType terminator = TerminatorType.Natural;
                if (_targetSourceGeometry != null)
                {
                    if (_seamSourceGeometry.ParentContour == _targetSourceGeometry.ParentContour)
                    {
                        // Equal ContourIndex values go straight to the point test. For different
                        // indices the else-if accepts two non-zero indices, or a zero paired with
                        // a positive one. So seam 0 with target 3 qualifies, but seam 0 with
                        // target -1 stays Natural.
                        if (_seamSourceGeometry.ContourIndex == _targetSourceGeometry.ContourIndex)
                        {
                            Unit.TParameter intersectionT = null;
                            // A null intersectionT means the target point does not lie on the seam
                            // source, which is the only case that yields Target.
                            _targetSourceGeometry.ParametricPoint(TargetLocationT).IntersectsWithPoint(_seamSourceGeometry, out intersectionT);
                            if (intersectionT == null)
                            {
                                terminator = TerminatorType.Target;
                            }
                        }
                        else if ((_seamSourceGeometry.ContourIndex != 0 && _targetSourceGeometry.ContourIndex != 0) ||
                            (_seamSourceGeometry.ContourIndex == 0 && _targetSourceGeometry.ContourIndex != 0 && _seamSourceGeometry.ContourIndex <= _targetSourceGeometry.ContourIndex) ||
                            (_seamSourceGeometry.ContourIndex != 0 && _targetSourceGeometry.ContourIndex == 0 && _targetSourceGeometry.ContourIndex <= _seamSourceGeometry.ContourIndex))
                        {
                            Unit.TParameter intersectionT = null;
                            _targetSourceGeometry.ParametricPoint(TargetLocationT).IntersectsWithPoint(_seamSourceGeometry, out intersectionT);
                            if (intersectionT == null)
                            {
                                terminator = TerminatorType.Target;
                            }
                        }
                    }
                }
                
                return terminator;
            } 
        }

        public BasicPoint TerminationTarget 
        { 
            get
            {
                BasicPoint terminationTarget = null;
                if (_targetSourceGeometry != null)
                {

                    // This evaluates Terminator again, so the intersection test runs once more on
                    // each read.
                    if (Terminator == TerminatorType.Target)
                    {
                        terminationTarget = _targetSourceGeometry.ParametricPoint(TargetLocationT);
                    }
                    else
                    {
                        CompositeGeometry edges = new CompositeGeometry();
                        // A target that is already a CompositeGeometry supplies its own pieces.
                        // Any other geometry is wrapped as a single piece, so both cases go
                        // through the same union.
                        CompositeGeometry pieces = _targetSourceGeometry as CompositeGeometry ?? new CompositeGeometry(new List<IBasicGeometry> { _targetSourceGeometry });
                        for (int i = 0; i < pieces.Count; i++)
                        {
                            edges.AddGeometry(pieces[i]);
                        }

                        // For a Natural end, TargetLocationT is evaluated on the merged path built
                        // from the pieces, not on the single target geometry.
                        terminationTarget=BasicGeometryOperation.UnionAlong(edges).ParametricPoint(TargetLocationT);
                    }
                }
                
                return terminationTarget;
            } 
        }

        #endregion

        #region Methods

        /// <summary>
        /// true returns the target geometry and false the seam source; GetHole passes !useSeam to
        /// pick the geometry opposite the one being measured.
        /// </summary>
        public IBasicGeometry GetSourceGeometry(bool target)
        {
            if (target)
            {
                return TargetSourceGeometry;
            }
            else
            {
                return SeamSourceGeometry;
            }
        }

        [XmlIgnore]
        public IBasicGeometry SeamSourceGeometry
        {
            get
            {
                return _seamSourceGeometry;
            }

            set
            {
                _seamSourceGeometry = value;
                // value must be non-null and its ParentContour must be a SeamNestContour.
                // Otherwise OwnerContour is null and the next line dereferences it.
                OwnerContour = value.ParentContour as SeamNestContour;
                _seamSourceGeometryIndex = OwnerContour.Geometries.IndexOf(value);
                FireSeamParametersChanged();
            }
        }

        [XmlIgnore]
        public IBasicGeometry TargetSourceGeometry
        {
            get
            {
                return _targetSourceGeometry;
            }
            set
            {
                _targetSourceGeometry = value;
                // The index is looked up in the contour that was taken from the seam source, so
                // the seam source must be assigned first.
                _targetSourceGeometryIndex = OwnerContour.Geometries.IndexOf(value);
                FireSeamParametersChanged();
            }
        }

        [XmlIgnore]
        public int SeamSourceGeometryIndex
        {
            get
            {
                return _seamSourceGeometryIndex;
            }
            set
            {
                _seamSourceGeometryIndex=value;
                // Assigning -1 records that no geometry is picked but leaves the previously
                // resolved geometry reference in place.
                if(_seamSourceGeometryIndex!=-1)
                {
                    _seamSourceGeometry = OwnerContour.Geometries[_seamSourceGeometryIndex];
                }
                FireSeamParametersChanged();
            }
        }

        [XmlIgnore]
        public int TargetSourceGeometryIndex
        {
            get
            {
                return _targetSourceGeometryIndex;
            }
            set
            {
                _targetSourceGeometryIndex=value;
                if (_targetSourceGeometryIndex!=-1)
                {
                    _targetSourceGeometry=OwnerContour.Geometries[_targetSourceGeometryIndex];
                }
                FireSeamParametersChanged();
            }
        }

        [XmlIgnore]
        public bool IsSnapped 
        {
            get
            {
                return _isSnapped;
            }
            set
            {
                _isSnapped=value;
                FireSeamParametersChanged();
            }
        }

        [XmlElement("SeamSourceGeometryIndex")]
        public int XMLSeamSourceGeometryIndex
        {
            get
            {
                return _seamSourceGeometryIndex;
            }
            // Used by XmlSerializer. It only stores the index, without resolving the geometry or
            // raising the event. After loading, assigning SeamSourceGeometryIndex once
            // OwnerContour is known fills in the geometry reference.
            set
            {
                _seamSourceGeometryIndex=value;
            }
        }

        [XmlElement("TargetSourceGeometryIndex")]
        public int XMLTargetSourceGeometryIndex
        {
            get
            {
                return _targetSourceGeometryIndex;
            }
            set
            {
                _targetSourceGeometryIndex=value;
            }
        }

        #endregion

        #region Methods

        public void SetSeamLocation(IBasicGeometry sourceGeometry, Unit.TParameter t)
        {
            // The geometry is stored before t because the SeamSourceGeometry setter raises the
            // change event; t is then written through the auto-property, which raises nothing
            // further.
            OwnerContour = sourceGeometry.ParentContour as SeamNestContour;
            SeamSourceGeometry = sourceGeometry;
            PickedSeamLocationT = t;
        }

        public void SetTargetLocation(IBasicGeometry sourceGeometry, Unit.TParameter t)
        {
            // No contour is taken from this geometry; its index is looked up in the OwnerContour
            // set by the seam source.
            TargetSourceGeometry = sourceGeometry;
            PickedTargetLocationT = t;
        }

        public void GetStartMargin(out Unit.TParameter t, out BasicPoint p, bool target)
        {
            IBasicGeometry pointsGeometry, pathGeometry;
            Unit.TParameter pathT;
            Unit.TParameter pointsT;

            if (target)
            {
                pointsGeometry = OwnerContour.Geometries[TargetSourceGeometryIndex];
                pointsT = TargetLocationT;
            }
            else
            {
                pointsGeometry = OwnerContour.Geometries[SeamSourceGeometryIndex];
                pointsT = SeamLocationT;
            }


            // The margin point is the start point of the contour's first geometry, and the margin
            // parameter is derived from that point and snapPointDistance.
            pathGeometry = OwnerContour.Geometries[0];
            pathT = OwnerContour.GetCumulativeT(pointsGeometry, pointsT);
            p = pathGeometry.StartPoint;

            t = SeamParameterMath.GetStartMarginT(OwnerContour, snapPointDistance, p);
        }

        public void GetEndMargin(out Unit.TParameter t, out BasicPoint p, bool target)
        {
            IBasicGeometry pointsGeometry;
            IBasicGeometry path;

            if (target)
            {
                pointsGeometry = OwnerContour.Geometries[TargetSourceGeometryIndex];
            }
            else
            {
                pointsGeometry = OwnerContour.Geometries[SeamSourceGeometryIndex];
            }

            // As with GetStartMargin, the point comes from the contour's first geometry, here its
            // end point.
            path = OwnerContour.Geometries[0];
            p = path.EndPoint;
            t = SeamParameterMath.GetEndMarginT(OwnerContour, snapPointDistance, p);
        }

        /// <summary>
        /// A null intersection returns parameter 0. Otherwise the cumulative contour parameter is
        /// computed with the endpoint flag inverted and both snap distances.
        /// </summary>
        public Unit.TParameter GetSeamLocationT(bool seamEndpoint, CompositeGeometry intersectionGeometry)
        {
            if (intersectionGeometry != null)
            {
                return OwnerContour.GetCumulative(intersectionGeometry, !seamEndpoint, snapPointDistance, snapHoleDistance);
            }
            else
            {
                return new Unit.TParameter(0);
            }
        }

        /// <summary>
        /// Converts a cumulative contour parameter into a geometry plus local parameter by using a
        /// throwaway parameter set, then measures along that geometry with the bool overload.
        /// </summary>
        public double GetSeamHoleDist(double t, bool useSeamEndpoint)
        {
            IBasicGeometry sourceGeometry = OwnerContour.GetBasicGeometryByCumT(new Unit.TParameter(t));
            DynamicSeamParameters seamParam = new DynamicSeamParameters();
            seamParam.SetSeamLocation(sourceGeometry, SeamParameterMath.GetContourLocalT(OwnerContour, sourceGeometry, t));
            return seamParam.GetSeamHoleDist(useSeamEndpoint);
        }

        /// <summary>
        /// Without an intersection, holeDistance and tEnd are both 0. Otherwise holeDistance starts
        /// at snapHoleDistance, and if enableSnapHole is set it becomes the distance along the seam
        /// or target geometry from its picked location. With holeSnapsOnTarget and snapEndpoints,
        /// the target margin points can shorten it further. tEnd is then the cumulative parameter
        /// for that distance.
        /// </summary>
        private void GetHole(CompositeGeometry intersectionGeometry, out double holeDistance, out Unit.TParameter tEnd, bool useSeam)
        {
            holeDistance = 0;
            if (intersectionGeometry != null)
            {
                holeDistance = snapHoleDistance;

                if (enableSnapHole)
                {
                    IBasicGeometry sourceGeometry = GetSourceGeometry(!useSeam);
                    DynamicSeamParameters seamParamEnd = new DynamicSeamParameters();
                    if (useSeam)
                    {
                        seamParamEnd.SetSeamLocation(OwnerContour.Geometries[SeamSourceGeometryIndex], SeamLocationT);
                    }
                    else
                    {
                        seamParamEnd.SetSeamLocation(OwnerContour.Geometries[TargetSourceGeometryIndex], TargetLocationT);
                    }
                    holeDistance = seamParamEnd.GetSeamHoleDist(holeSnapsOnTarget);
                    if (holeSnapsOnTarget && snapEndpoints)
                    {
                        BasicPoint tempP, targetStartP, targetEndP;
                        Unit.TParameter tempT;
                        bool snapIfIntersected = true;
                        GetStartMargin(out tempT, out targetStartP, true);
                        GetEndMargin(out tempT, out targetEndP, true);
                        // The out argument overwrites intersectionGeometry, so the later
                        // GetPLocationT and GetCumulative calls use the geometry written by the
                        // most recent IntersectsWithPoint call.
                        if(sourceGeometry.IntersectsWithPoint(targetStartP, out intersectionGeometry, out tempT, snapTolerance))
                        {
                            if (OwnerContour.parent != null)
                            {
                                // On a contour that has a parent, an intersection whose first
                                // location parameter is 0 turns off the margin-based shortening.
                                if (intersectionGeometry.GetPLocationT(snapTolerance)[0] == 0)
                                {
                                    snapIfIntersected = false;
                                }
                            }
                        }
                        else if (sourceGeometry.IntersectsWithPoint(targetEndP, out intersectionGeometry, out tempT, snapTolerance))
                        {
                            if (OwnerContour.parent != null)
                            {
                                if (intersectionGeometry.GetPLocationT(snapTolerance)[0] == 0)
                                {
                                    snapIfIntersected = false;
                                }
                            }
                        }

                        if (snapIfIntersected)
                        {
                            double tolerance = 0.001;
                            if (intersectionGeometry.GetPLocationT(tolerance).Length == 1)
                            {
                                // With snapHoleDistance 20, an intersection start 12 mm from the
                                // target start margin point sets holeDistance to 12. At 25 mm the
                                // earlier value stays.
                                if (intersectionGeometry.ParametricPoint(new Unit.TParameter(0)).DistanceFrom(targetStartP) > tolerance)
                                {
                                    if (snapHoleDistance > intersectionGeometry.ParametricPoint(new Unit.TParameter(0)).DistanceFrom(targetStartP))
                                    {
                                        holeDistance = intersectionGeometry.ParametricPoint(new Unit.TParameter(0)).DistanceFrom(targetStartP);
                                    }
                                }
                            }
                            else if (intersectionGeometry.GetPLocationT(tolerance).Length > 1)
                            {
                                // With several intersection locations, the distance to the start
                                // margin point is used only when it is below snapHoleDistance and
                                // the intersection start lies farther from the start margin point
                                // than from the end one.
                                if (snapHoleDistance > intersectionGeometry.ParametricPoint(new Unit.TParameter(0)).DistanceFrom(targetStartP))
                                {
                                    if (intersectionGeometry.ParametricPoint(new Unit.TParameter(0)).DistanceFrom(targetStartP) > intersectionGeometry.ParametricPoint(new Unit.TParameter(0)).DistanceFrom(targetEndP))
                                    {
                                        holeDistance = intersectionGeometry.ParametricPoint(new Unit.TParameter(0)).DistanceFrom(targetStartP);
                                    }
                                }
                            }
                        }
                    }
                }
                tEnd = OwnerContour.GetCumulative(intersectionGeometry, true, snapTolerance, holeDistance);
            }
            else
            {
                tEnd = new Unit.TParameter(0);
            }
        }

        /// <summary>
        /// Shallow copy: geometry references, OwnerContour and the event's delegate are shared, so
        /// the clone notifies the same subscribers.
        /// </summary>
        public DynamicSeamParameters Clone()
        {
            return (DynamicSeamParameters)MemberwiseClone();
        }

        /// <summary>
        /// Distance along the seam's source geometry from the picked location to the geometry's
        /// end, or to its start when useSeamEndpoint is false.
        /// </summary>
        public double GetSeamHoleDist(bool useSeamEndpoint)
        {
            double t = PickedSeamLocationT;
            // With Length 100 and a picked t of 0.25, the result is 75 when measuring to the end
            // and 25 when measuring to the start.
            return SeamSourceGeometry.Length * (useSeamEndpoint ? 1 - t : t);
        }

        #endregion
    
        #region Seam plate

        /// <summary>
        /// Tooth size, plate and stud settings the seam geometry is built from; the world's
        /// "Seam Plate Thickness" and "Seam Tangent Lambda" take precedence over two of them.
        /// </summary>
        public Unit.TParameter Size { get; set; } = new Unit.TParameter(0);

        public double PlateThickness { get; set; }

        public double PlateWidth { get; set; }

        public int StudCount { get; set; }

        public double TangentialLambda { get; set; }

        /// <summary>
        /// "en-US" builds the seam in English units, any other culture in metric.
        /// </summary>
        public string Language { get; set; } = System.Globalization.CultureInfo.CurrentCulture.Name;

        /// <summary>
        /// Where the seam is clipped, and the direction it is extended in past that point.
        /// </summary>
        [XmlIgnore]
        public Unit.TParameter EndPoint { get; set; }

        [XmlIgnore]
        public BasicVector ExtensionVector { get; set; }

        #endregion
    }

}
