/*
 * Declares Marker, a BasicLocation converted implicitly from BasicPoint; conversion yields null.
 */
using PririRen;
using GarviZo;
using System.Numerics;

namespace TelneVex;

public class Marker : BasicLocation
{
	public static implicit operator Marker(BasicPoint p)
	{
		return null;
	}
}
