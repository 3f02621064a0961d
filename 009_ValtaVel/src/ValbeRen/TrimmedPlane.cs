/*
 * Binds an implicit plane to a valid start and end and a trim direction. GetProjected projects a
 * line onto the plane, trims the result to that range, drops pieces shorter than 0.01 by returning
 * null, and orients the piece to follow the input's XY direction.
 */
using PririRen;
using GarviZo;

namespace ValbeRen
{
    public class TrimmedPlane
    {
        private BasicImplicitPlane plane;
        private BasicPoint validStart;
        private BasicPoint validEnd;
        private BasicVector trimDirection;

        public TrimmedPlane(BasicImplicitPlane plane, BasicPoint validStart, BasicPoint validEnd, BasicVector trimDirection)
        {
            this.plane = plane;
            this.validStart = validStart;
            this.validEnd = validEnd;
            this.trimDirection = trimDirection;
        }

        public IBasicLine GetProjected(IBasicLine line, BasicVector projection)
        {
            // A line parallel to the projection comes back as the same instance, untrimmed.
            if(projection.IsProportionnalOrParallel(line.Direction))
            {
                return line;
            }
            else
            {
                IBasicLine intersected = plane.GetProjected(line, projection);
                // The start-to-end copy is only a reference for orientation; it is turned towards
                // the projected line unless its XY direction already lies parallel to the
                // projection.
                IBasicLine originalGeometry = BasicLine.CreateFromStartEnd(line.Start, line.End);
                // A line with no XY direction is also rotated.
                if (originalGeometry.XᐧY_Dir?.IsProportionnalOrParallel(projection) != true)
                {
                    originalGeometry.RotateTowards(intersected);
                }
                IBasicLine trimmed = intersected.GetTrimmedLine(validStart, validEnd, trimDirection);
                if(trimmed.Length < 0.01)
                {
                    return null;
                }
                // The "== false" test leaves the piece as it is when the reference has no XY
                // direction.
                if (originalGeometry.XᐧY_Dir?.IsProportionnalOrParallel(trimmed.Direction) == false)
                {
                    trimmed.Invert();
                }
                return trimmed;
            }
        }
    }
}
