namespace TelneVex
{
    using ObtaNor.TelneVex.Properties;

    using GarviZo;
    using FenreLor;
    using System;

    /// <summary>
    /// The transforms the editor's tools apply to what was picked: a point moved onto another,
    /// an edge turned parallel to another, an edge pushed out by a margin, a turn about a point.
    /// </summary>
    public static class TransformUtils
    {
        /// <summary>
        /// The move that carries the picked point of from onto the picked point of to.
        /// </summary>
        public static BasicMatrix GetPointTranslationTransform(Pick from, Pick to)
        {            
            return BasicMatrix.MakeTranslation(new BasicVector(from.SpecificPick, to.SpecificPick));
        }

        /// <summary>
        /// The smallest turn about pivot that lays the edge picked by from parallel to the edge
        /// picked by to (the edges' directions do not matter, so the turn is at most 90 degrees).
        /// </summary>
        public static BasicMatrix GetForceParallelTransform(Pick from, Pick to, BasicPoint pivot)
        {
            return GetForceAngleTransform(from, EdgeAngle(to), pivot);
        }

        /// <summary>
        /// The turn that lays the edge picked by from parallel to the edge picked by to, then the
        /// move square to that line that puts it on the line of to.
        /// </summary>
        public static BasicMatrix GetColinearTransform(Pick from, Pick to)
        {
            BasicMatrix turn = GetForceParallelTransform(from, to, from.SpecificPick);
            BasicPoint moved = turn.Transform(from.SpecificPick);
            BasicVector along = new BasicVector(to.entity.StartPoint, to.entity.EndPoint).UnitVector;
            BasicVector offset = new BasicVector(to.entity.StartPoint, moved);
            return BasicMatrix.MakeTranslation(along * offset.Dot(along) - offset) * turn;
        }

        /// <summary>
        /// The smallest turn about pivot that lays the picked edge along the direction angle
        /// (degrees; either way along it).
        /// </summary>
        public static BasicMatrix GetForceAngleTransform(Pick from, double angle, BasicPoint pivot)
        {
            double turn = angle - EdgeAngle(from);
            turn -= 180 * Math.Round(turn / 180);
            return GetRotationTransform(pivot, turn);
        }

        /// <summary>
        /// The move that pushes the picked edge of source away from its contour's centre by margin,
        /// square to the edge.
        /// </summary>
        public static BasicMatrix GetMarginTransform(Pick source, double margin)
        {           
            BasicVector along = new BasicVector(source.entity.StartPoint, source.entity.EndPoint);
            BasicVector normal = new BasicVector(-along.y, along.x).UnitVector;
            Contour owner = source.entity.ParentContour;
            if (owner != null && new BasicVector(owner.WorkingBounds.Centroid, source.entity.StartPoint).Dot(normal) < 0)
                normal = -normal;
            return BasicMatrix.MakeTranslation(normal * margin);
        }

        /// <summary>
        /// A turn by degrees (counter-clockwise seen from above) about pivot in the layout plane.
        /// </summary>
        public static BasicMatrix GetRotationTransform(BasicPoint pivot, double degrees)
        {
            return BasicMatrix.MakeTranslation(pivot.x, pivot.y, pivot.z)
                * BasicMatrix.CreateAngleAxis(degrees, 0, 0, 1)
                * BasicMatrix.MakeTranslation(-pivot.x, -pivot.y, -pivot.z);
        }

        /// <summary>
        /// Direction of the picked edge in degrees.
        /// </summary>
        public static double EdgeAngle(Pick pick)
        {
            BasicVector along = new BasicVector(pick.entity.StartPoint, pick.entity.EndPoint);
            return Math.Atan2(along.y, along.x) * 180 / Math.PI;
        }
    }
}
