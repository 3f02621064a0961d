/*
 * Defines cylinder and cone solids, each described by an axis line and a radius. Multiplying
 * either by a matrix yields a new solid with a transformed axis.
 */
using System.Collections.Generic;
using GarviZo;
using PririRen;

namespace ObveRex
{
    public struct Cylinder
    {
        /// <summary>
        /// The existing comment calls this a unit axis; the constructor does not check it.
        /// </summary>
        public readonly BasicLine axis;     // unit axis
        public readonly double   radius;
        public bool              Valid => true; 
        
        public Cylinder(BasicLine axis, double radius) : this()
        {
            this.axis = axis;
            this.radius = radius;
        }
        
        /// <summary>
        /// Only the axis is transformed, so a scaling matrix does not change the radius.
        /// </summary>
        public static Cylinder operator *(BasicMatrix m, Cylinder c)
        {
            // The axis moves with the matrix; the radius is kept.
            return new Cylinder(c.axis.Transformed(m), c.radius);
        }
            

        public List<BasicTriangle> Tesselate(double tolerance)
        {
                void AddUnitCircle(BasicLine edge) {}

            // Platform
            AddUnitCircle(axis);
            
            return null;
        }
    }

    public struct Cone
    {
        public readonly BasicLine axis;     // unit axis
        public readonly double   radius;    // radius of base circle
       public bool               Valid => true;

                public Cone(BasicLine axis, double radius) : this()
                {
                    this.axis = axis;
                    this.radius = radius;
                }

        
        /// <summary>
        /// As with Cylinder, the axis moves and the base radius is kept unchanged.
        /// </summary>
        public static Cone operator *(BasicMatrix m, Cone c)
        {
            return new Cone(c.axis.Transformed(m), c.radius);
        }
            

        public List<BasicTriangle> Tesselate(double tolerance)
        {
            void AddUnitCircle(BasicLine edge) {}

            // Platform
            AddUnitCircle(axis);

            return null;
        }
    }

}
