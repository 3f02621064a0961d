using System;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// The ray of a mouse pick: from startingPoint (the eye side) towards the picked point.
    /// default(BasicPickVector) and INVALID are not valid picks.
    /// </summary>
    [Serializable]
    public struct BasicPickVector
    {
        public BasicPoint startingPoint;
        public BasicPoint endPoint;
        public BasicInfiniteLine line;
        public bool isValid;

        /// <summary>
        /// Names the step that made this pick, for test capture.
        /// </summary>
        public string StepName;

        public BasicPickVector(BasicPoint start, BasicPoint end)
        {
            startingPoint = start;
            endPoint = end;
            isValid = start != null && end != null && start.IsValid && end.IsValid;
            line = isValid && !start.SameAs(end, 0) ? new BasicInfiniteLine(start, end) : null;
            StepName = null;
        }

        public static BasicPickVector INVALID { get { return new BasicPickVector(BasicPoint.INVALID, BasicPoint.INVALID); } }

        /// <summary>
        /// The distance from startingPoint to the picked point.
        /// </summary>
        public double Length { get { return isValid ? startingPoint.DistanceFrom(endPoint) : 0; } }

        /// <summary>
        /// From startingPoint to the picked point.
        /// </summary>
        public BasicVector Direction { get { return isValid ? endPoint - startingPoint : BasicVector.Zero; } }

        /// <summary>
        /// Same validity and the same two points.
        /// </summary>
        public static bool operator ==(BasicPickVector a, BasicPickVector b)
        {
            return a.isValid == b.isValid && a.startingPoint == b.startingPoint && a.endPoint == b.endPoint;
        }

        public static bool operator !=(BasicPickVector a, BasicPickVector b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is BasicPickVector p && this == p; }

        public override int GetHashCode() { return (startingPoint?.GetHashCode() ?? 0) ^ ((endPoint?.GetHashCode() ?? 0) * 31); }

        public override string ToString() { return isValid ? $"Pick {startingPoint} -> {endPoint}" : "Pick (invalid)"; }

        /// <summary>
        /// The view the pick was cast in: the direction it looks and the eye point.
        /// </summary>
        public (BasicVector FacingDir, BasicPoint Eye) VectorsToView { get { return (Direction, startingPoint); } }
    }
}
