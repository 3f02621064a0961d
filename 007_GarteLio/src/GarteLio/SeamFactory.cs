using System.Collections.Generic;
using GarviZo;
using GarviZo.Unit;
using ObveRex;
using PririRen;
using ValtaVel;

namespace GarteLio
{
    /// <summary>
    /// Builds the path of a seam plate, starting at zero and running along +X; the caller moves it
    /// to its place.
    /// </summary>
    public static class SeamFactory
    {
        /// <summary>
        /// The seam runs extent times the plate width (extent 0.5 builds one half). Its first element
        /// is the centre line, a Bezier curve whose inner control points are pulled out along the
        /// seam by the tangential lambda (0 gives a straight line); the studs follow as short
        /// cross lines, evenly spaced, one tooth size long and set back by half the plate thickness.
        /// In the English convention the sizes are in inches and are turned into millimetres.
        /// </summary>
        public static CompositeGeometry CreateSeam(double studCount, double plateThickness, TParameter toothSize, double plateWidth, OrdinateConvention convention, double extent, bool closed, double tangentialLambda)
        {
            double scale = convention == OrdinateConvention.EnglishDeprecated ? Units.inchtomm : 1;
            double length = extent * plateWidth * scale, tooth = toothSize * scale, setBack = plateThickness * scale / 2;
            CompositeGeometry seam = new CompositeGeometry();
            seam.Add(new RationalBezierCurve(new List<BasicPoint>
            {
                new BasicPoint(0, 0),
                new BasicPoint(length * tangentialLambda / 3, 0),
                new BasicPoint(length - length * tangentialLambda / 3, 0),
                new BasicPoint(length, 0)
            }));
            int studs = (int)studCount;
            for (int i = 1; i <= studs; i++)
            {
                double x = length * i / (studs + 1);
                seam.Add(new BasicLine(new BasicPoint(x, setBack), new BasicPoint(x, setBack + tooth)));
            }
            if (closed)
                seam.Add(new BasicLine(new BasicPoint(length, 0), new BasicPoint(0, 0)));
            return seam;
        }
    }
}
