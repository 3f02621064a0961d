/*
 * Empty class with no state and only a parameterless constructor.
 */
using GarviZo;

namespace ObveRex
{
	public class Rectangle
	{
		public Rectangle()
		{
		}
	}
}
