using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;
#nullable disable
namespace ValbeRen
{
	/// <summary>
	/// The purpose of the Distance struct is to provide a collection of overloads for common distance calculations. These include
	/// distances between points and lines, between lines and lines, and between two points. In addition, this struct provides a
	/// generic distance calculation method, as well as the ability to calculate a distance between a contour and a point.
	/// </summary>
	public struct Distance
	{
		/// <summary>
		/// The purpose of this method is to calculate the distance from one double-precision floating-point number to another.
		/// </summary>
		/// <param name="l">Represents a floating-point number.</param>
		/// <param name="r">Represents a double.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(double l, double r)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance from one integer to another.
		/// </summary>
		/// <param name="l">Represents an integer.</param>
		/// <param name="r">Represents an integer.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(int l, int r)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between two BasicPoint objects.
		/// </summary>
		/// <param name="l"> Represents a BasicPoint object.</param>
		/// <param name="r">Represents a BasicPoint object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(ref BasicPoint l, ref BasicPoint r)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between two points in a two-dimensional plane using the PointF
		/// struct.
		/// </summary>
		/// <param name="l"> Represents a Drawing. PointF.</param>
		/// <param name="r">Represents a Drawing. PointF.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(PointF l, PointF r)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between a plane and a point. In this case, the signed attribute
		/// determines whether the signed distance between the plane and the point is returned or the absolute distance.
		/// </summary>
		/// <param name="plane">Represents a BasicPlane reference object.</param>
		/// <param name="p">Represents a BasicPoint reference object.</param>
		/// <param name="signed">Represents a Boolean value.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(ref BasicPlane plane, ref BasicPoint p, bool signed)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between a plane and a point. In this case, the signed attribute
		/// determines whether the signed distance between the plane and the point is returned or the absolute distance.
		/// </summary>
		/// <param name="plane">Represents a BasicPlane object.</param>
		/// <param name="p">Represents a BasicPoint object.</param>
		/// <param name="signed">Represents a Boolean value.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicPlane plane, BasicPoint p, bool signed)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this function is to calculate the distance between a line and a point.
		/// </summary>
		/// <param name="l">Represents a basic line.</param>
		/// <param name="p">Represents a basic point.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicLine l, BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between a line and a point.
		/// </summary>
		/// <param name="l">Represents an IBasicLine interface.</param>
		/// <param name="p">Represents a BasicPoint reference object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicLine l, ref BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this function is to calculate the distance between two lines.
		/// </summary>
		/// <param name="l1">Represents a basic line interface.</param>
		/// <param name="l2">Represents a basic line interface.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicLine l1, IBasicLine l2)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between a line and an infinite line.
		/// </summary>
		/// <param name="l1">Represents an IBasicLine interface.</param>
		/// <param name="l2">Represents a BasicInfiniteLine struct.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicLine l1, BasicInfiniteLine l2)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between a triangle and an infinite line.
		/// </summary>
		/// <param name="t">Represents a triangle.</param>
		/// <param name="p">Represents a BasicInfiniteLine struct.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicTriangle t, BasicInfiniteLine p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between a triangle and an infinite line, also returning the
		/// parameter on the line.
		/// </summary>
		/// <param name="bt">Represents a triangle.</param>
		/// <param name="l">Represents a BasicInfiniteLine struct.</param>
		/// <param name="tl">Receives the parameter on the line.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicTriangle bt, BasicInfiniteLine l, out TParameter tl)
		{
			// C# requires every out parameter to be assigned on every return path, so tl must be
			// set before the method returns. Any added early return needs its own assignment.
			tl = default(TParameter);
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between an infinite line and a point.
		/// </summary>
		/// <param name="l">Represents a BasicInfiniteLine struct.</param>
		/// <param name="p">Represents a BasicPoint object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicInfiniteLine l, BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between an infinite line and a point.
		/// </summary>
		/// <param name="l">Represents a BasicInfiniteLine struct.</param>
		/// <param name="p">Represents a BasicPoint reference object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicInfiniteLine l, ref BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between two infinite lines.
		/// </summary>
		/// <param name="l1">Represents a BasicInfiniteLine struct.</param>
		/// <param name="l2">Represents a BasicInfiniteLine struct.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicInfiniteLine l1, BasicInfiniteLine l2)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between a point and a rectangle on a plane.
		/// </summary>
		/// <param name="rect">Represents a BasicRectangle2D object.</param>
		/// <param name="p">Represents a BasicPoint object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicRectangle2D rect, BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this function is to calculate the distance between a triangle and a point.
		/// </summary>
		/// <param name="t">Represents a triangle.</param>
		/// <param name="p">Represents a point.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(BasicTriangle t, BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between an arc and a point.
		/// </summary>
		/// <param name="arc">Represents an IBasicArc object.</param>
		/// <param name="p">Represents a BasicPoint object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicArc arc, BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between an arc and a line.
		/// </summary>
		/// <param name="arc">A basic arc interface.</param>
		/// <param name="line">Represents an IBasicLine object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicArc arc, IBasicLine line)
		{
			return 0.0;
		}

		/// <summary>
		/// The Get method is being implemented to return the distance between an IBasicArc interface and a BasicInfiniteLine struct.
		/// </summary>
		/// <param name="a">Represents an IBasicArc interface.</param>
		/// <param name="l">Represents a BasicInfiniteLine struct.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicArc a, BasicInfiniteLine l)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between two arcs.
		/// </summary>
		/// <param name="a1">Represents an IBasicArc interface.</param>
		/// <param name="a2">Represents an IBasicArc interface.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(IBasicArc a1, IBasicArc a2)
		{
			return 0.0;
		}

		/// <summary>
		/// NoInlining keeps the JIT from folding this method into its callers, so it always runs as
		/// its own call frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static double GetArcLineDistance(IBasicArc arc, IBasicLine line, out BasicPoint arcPoint, out BasicPoint linePoint)
		{
			// Both out points must be assigned before any return, or the method will not compile.
			// Set them before any branch that can exit early.
			arcPoint = default(BasicPoint);
			linePoint = default(BasicPoint);
			return 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static double GetLineLineDistance(IBasicLine first, IBasicLine second)
		{
			return 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static double GetLineLineDistance(IBasicLine first, IBasicLine second, out double firstParameter, out double secondParameter)
		{
			// Both out parameters must be assigned before the method returns, or it will not
			// compile.
			firstParameter = 0.0;
			secondParameter = 0.0;
			return 0.0;
		}

		/// <summary>
		/// Calculates the minimum distance between two geometric shapes represented as lists of BasicPoint objects.
		/// </summary>
		/// <param name="lhs">Represents a list of BasicPoint objects.</param>
		/// <param name="rhs">Represents a list of BasicPoint objects.</param>
		/// <param name="flat">Represents a boolean value.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Get(List<BasicPoint> lhs, List<BasicPoint> rhs, bool flat)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this function is to represent a generic distance calculation between an IBasicGeometry object and a
		/// BasicPoint object.
		/// </summary>
		/// <param name="g">Represents an IBasicGeometry object.</param>
		/// <param name="p">Represents a BasicPoint object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetGeneric(IBasicGeometry g, BasicPoint p)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between any type of IBasicGeometry objects, such as points,
		/// lines, and arcs.
		/// </summary>
		/// <param name="left">Represents an IBasicGeometry object.</param>
		/// <param name="right">Represents an IBasicGeometry object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetGeneric(IBasicGeometry left, IBasicGeometry right)
		{
			return 0.0;
		}

		/// <summary>
		/// The purpose of this method is to calculate the distance between two objects l and r.
		/// </summary>
		/// <param name="l">Represents an object. </param>
		/// <param name="r">Represents an object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetGeneric(object l, object r)
		{
			return 0.0;
		}

		/// <summary>
		/// The GetInsideDistance method calculates the distance between a given contour and a given IBasicGeometry interface from
		/// inside the contour.
		/// </summary>
		/// <param name="contour">Represents a BasicContour object.</param>
		/// <param name="geometry">Represents an IBasicGeometry object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetInsideDistance(BasicContour contour, IBasicGeometry geometry)
		{
			return 0.0;
		}

		/// <summary>
		/// The GetOutsideDistance method calculates the distance between a given contour and a point from outside the contour.
		/// </summary>
		/// <param name="contour">Represents a BasicContour object.</param>
		/// <param name="location">Represents a BasicPoint object.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetOutsideDistance(BasicContour contour, BasicPoint location)
		{
			return 0.0;
		}
	}
}
