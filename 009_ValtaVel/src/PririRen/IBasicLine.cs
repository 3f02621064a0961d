/*
 * Line geometry whose endpoint builders return a new line typed as IBasicLine.
 */
using System.Xml.Serialization;
using GarviZo;
using GarviZo.Unit;

namespace PririRen
{
	public interface IBasicLine : IBasicGeometry
	{
		IBasicLine BuildWithStart(BasicPoint newStart);

		IBasicLine BuildWithEnd(BasicPoint newEnd);
	}
}
