namespace ObveRex
{
  using System.Collections.Generic;

  using GarviZo;
  using PririRen;
  using GarviZo.Unit;

  /// <summary>
  /// The fields are readonly and set only in the constructor, so an instance never changes after it
  /// is built.
  /// </summary>
  public class Sphere
  {
    public readonly BasicPoint location;
    public readonly double radius;

    public Sphere(BasicPoint location, double radius)
    {
      this.location = location;
      this.radius = radius;
    }

    /// <summary>
    /// Reads true for every instance, whatever location or radius it was built with.
    /// </summary>
    public bool Valid { get { return true; } }

    public static Sphere operator*(BasicMatrix m, Sphere c)
    {
      // The centre moves with the matrix; the radius is kept, as for Cylinder and Cone.
      return new Sphere(m.Transform(c.location), c.radius);
    }

    public List<BasicTriangle> Tesselate(double tolerance)
    {
      return null;
    }
  }
}
