using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using GarviZo;
using GarviZo.Unit;
using System.Xml.Schema;
using System.ServiceModel.Syndication;
using System.Drawing;
using System.Linq.Expressions;
using PririRen;

namespace PririRen
{
    /// <summary>
    /// Indicates which part of a line segment should be moved when it is lengthened or shortened
    /// </summary>
    public enum PtToMove
    {
        /// <summary>
        /// Moves only the start point, so the end point stays where it is.
        /// </summary>
        StartPt,
        /// <summary>
        /// Moves only the end point, so the start point stays where it is.
        /// </summary>
        EndPt,
        /// <summary>
        /// Moves both ends; the growFrom parameter of BuildWithLength picks where growth is
        /// measured from.
        /// </summary>
        Both
    }

    /// <summary>
    /// A geometric structure that can be approximated by a series of line segments.
    /// </summary>
    public interface IBasicGeometry
    {
        TParameter oldMarker { get; set; }

        /// <summary>
        /// The contour whose element this geometry is, and its index among that contour's
        /// elements; set when the contour's elements are built.
        /// </summary>
        FenreLor.Contour ParentContour { get; set; }

        int ContourIndex { get; set; }

        /// <summary>
        /// Compute a tessellation of the specified resolution to represent the geometry.
        /// </summary>
        /// <param name="target">Structure to receive the tessellation</param>
        void Tessellate(BasicTesselation target);

        /// <summary>
        /// Computes a geometry that is distance perpendicular to, and on the right side of, the current geometry.
        /// Throws ArithmeticException if unable to compute a valid offset.
        /// </summary>
        /// <param name="dist">Distance from this geometry</param>
        /// <param name="zView">Normal of the view plane</param>
        /// <returns>Geometrically offset geometry</returns>
        IBasicGeometry GetOffset(double dist, ref BasicVector zView);

        /// <summary>
        /// Adds the geometry to the passed boundingbox. The boundingbox is expanded to contain the geometry
        /// </summary>
        /// <param name="b">BoundingBox to be added to</param>
        void AddToBounds(BoundingBox b);

        /// <summary>
        /// Returns a new geometry that is the specified geometry transformed by a matrix.
        /// </summary>
        /// <param name="m">Transform to apply</param>
        /// <returns>Transformed geometry</returns>
        IBasicGeometry BuildTransformed(BasicMatrix m);

        /// <summary>
        /// Builds a geometry that is the same shape as this geometry but starts at the end
        /// </summary>
        IBasicGeometry BuildReversed();

        /// <summary>
        /// Combines this geometry with a geometry passed to extend this geometry by, the
        /// start point of the passed geometry should be the same as the end point of this
        /// </summary>
        /// <param name="extendWith">Geometry to extend this one by</param>
        /// <returns>Combined geometry</returns>
        IBasicGeometry BuildCombined(IBasicGeometry extendWith);

        /// <summary>
        /// ReBuilds the geometry with a specified length where the second point is lengthened
        /// or shortened only.
        /// </summary>
        /// <param name="length">Valid Length</param>
        /// <returns>modified geometry or null if the resulting length is invalid</returns>
        IBasicGeometry BuildWithLength(double length);

        /// <summary>
        /// ReBuilds the geometry with a specified length where the specified endpoint is lengthened
        /// or shortened only.
        /// </summary>
        /// <param name="finalLength">Valid Length</param>
        /// <param name="ptToChange">Indicates which point should be moved</param>
        /// <returns>modified geometry or null if the resulting length is invalid</returns>
        IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange);

        /// <summary>
        /// ReBuilds the geometry with a specified length where the specified endpoint is lengthened
        /// or shortened only.
        /// </summary>
        /// <param name="finalLength">Valid Length</param>
        /// <param name="ptToChange">Indicates which point should be moved</param>
        /// <param name="growFrom">Only applies if ptToChange is set to both, Indicates the parameter to grow only from</param>
        /// <returns>modified geometry or null if the resulting length is invalid</returns>
        IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom);

        /// <summary>
        /// Builds a duplicate geometry that has the same start and end point and shape as this one
        /// </summary>
        /// <returns>Cloned geometry</returns>
        IBasicGeometry Clone();

        /// <summary>
        /// Provides a point on the geometry as a function of a parameter ranging from 0 to 1
        /// </summary>
        /// <param name="t">Parameter used to specify the point to calculate</param>
        /// <returns>Resultant point</returns>
        BasicPoint ParametricPoint(TParameter t);

        /// <summary>
        /// Provides a vector on the geometry as a function of a parameter ranging from 0 to 1
        /// </summary>
        /// <param name="t">Parameter used to specify the point at which to calculate the vector</param>
        /// <returns>Resultant vector</returns>
        BasicVector ParametricVector(TParameter t);

        /// <summary>
        /// Provides a parameterization of the specified point which lies on this geometric structure
        /// </summary>
        /// <param name="p">Point to parameterize (Should lie on the geometry, if not an estimate of 
        /// the point will be used to calculate the parameter).</param>
        /// <param name="clamped">Indicates whether to constrain the result if p is off this geometry</param>
        /// <returns>Normalized parameter value representing where this point is on the geometry</returns>
        TParameter GetParameter(ref BasicPoint p, bool clamped);

        /// <summary>
        /// Provides a parameterization of the specified point which lies on this geometric structure
        /// </summary>
        /// <param name="p">Point to parameterize (Should lie on the geometry, if not an estimate of 
        /// the point will be used to calculate the parameter)</param>
        /// <param name="clamped">Indicates whether to constrain the result if p is off this geometry</param>
        /// <returns>Normalized parameter value representing where this point is on the geometry</returns>
        TParameter GetParameter(BasicPoint p, bool clamped);

        /// <summary>
        /// Returns the point at which the geometric structure starts
        /// </summary>
        BasicPoint StartPoint { get; }

        /// <summary>
        /// Returns the point at which the geometric structure ends
        /// </summary>
        BasicPoint EndPoint { get; }

        /// <summary>
        /// Arc geometries will return the tangent vector at the start point.
        /// </summary>
        BasicVector StartVector { get; }

        /// <summary>
        /// Arc geometries will return the tangent vector at the end point.
        /// </summary>
        BasicVector EndVector { get; }

        /// <summary>
        /// Returns the real world length of the geometry.
        /// </summary>
        double Length { get; }

        /// <summary>
        /// Returns whether this geometry represents a geometrically valid relationship between its
        /// defining characteristics
        /// </summary>
        bool Valid { get; }

        /// <summary>
        /// Takes a Test List of parameters and breaks the geometry into pieces from
        /// the start point to the first parameter, from the first to the second, and 
        /// so on to the end point of the geometry
        /// </summary>
        /// <param name="t">List of parameter values</param>
        /// <returns>List of geometry resulting from breaking the original
        /// geometry at each of the specified points</returns>
        List<IBasicGeometry> Break(List<TParameter> t);

        /// <summary>
        /// Takes a Test List of parameters and breaks the geometry into pieces from
        /// the start point to the first parameter, from the first to the second, and 
        /// so on to the end point of the geometry
        /// </summary>
        /// <param name="p">List of points</param>
        /// <returns>List of geometry resulting from breaking the original
        /// geometry at each of the specified points</returns>
        List<IBasicGeometry> Break(List<BasicPoint> p);

        /// <summary>
        /// Returns a Dictionary containing the info about this geometry, the
        /// results are added to any existing contents of the dictionary
        /// </summary>
        /// <param name="info">Dictionary the info is added to</param>
        void GetInfo(ref Dictionary<string, object> info);

        /// <summary>
        /// Extreme point in a given direction
        /// </summary>
        /// <param name="direction">point will be the extent in this direction from the geometry</param>
        /// <returns>extreme point</returns>
        BasicPoint GetExtentPoint(BasicVector direction);
    }
}
