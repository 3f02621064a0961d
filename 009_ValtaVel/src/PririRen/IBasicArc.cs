/*
 * Arc geometry contract. The Build methods return new arcs rather than changing this one. Center
 * and Normal are written as XML elements, while Radius and IsCircle are excluded from XML
 * serialization.
 */
using System.Xml.Serialization;
using GarviZo;
using GarviZo.Unit;

namespace PririRen
{
	public interface IBasicArc : IBasicGeometry
	{
		IBasicArc BuildWithStart(BasicPoint newStart);

		IBasicArc BuildWithEnd(BasicPoint newEnd);

		IBasicArc BuildWithStartEnd(BasicPoint newStart, BasicPoint newEnd);

		IBasicArc BuildWithCenter(double radius);

		IBasicArc BuildWithCenter(BasicPoint center);

		[XmlElement("center")]
		BasicPoint Center { get; }

		[XmlElement("normal")]
		BasicVector Normal { get; }

		[XmlIgnore]
		double Radius { get; }

		[XmlIgnore]
		bool IsCircle { get; }

		Degree Sweep();

		bool PointInSweep(BasicPoint p);

		BasicPoint GetPoint(Degree angle, bool restrict);

		Degree GetAngle(BasicPoint target);

		Degree StartAngle();

		Degree EndAngle();
	}
}
