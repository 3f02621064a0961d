using System;

namespace GarviZo
{
    /// <summary>
    /// The value form of a BasicPoint that XML and binary serialization store.
    /// </summary>
    [Serializable]
    public struct BasicPointSerialized
    {
        public double x;
        public double y;
        public double z;

        public BasicPointSerialized(BasicPoint p)
        {
            x = p.x;
            y = p.y;
            z = p.z;
        }

        /// <summary>
        /// The point this value stands for.
        /// </summary>
        public BasicPoint P { get { return new BasicPoint(x, y, z); } }

        public static implicit operator BasicPointSerialized(BasicPoint p) { return new BasicPointSerialized(p); }
        public static implicit operator BasicPoint(BasicPointSerialized p) { return p.P; }
    }

    /// <summary>
    /// The value form of a BasicVector that XML and binary serialization store.
    /// </summary>
    [Serializable]
    public struct BasicVectorSerialized
    {
        public double x;
        public double y;
        public double z;

        public BasicVectorSerialized(BasicVector v)
        {
            x = v.x;
            y = v.y;
            z = v.z;
        }

        public BasicVector V { get { return new BasicVector(x, y, z); } }

        public static implicit operator BasicVectorSerialized(BasicVector v) { return new BasicVectorSerialized(v); }
        public static implicit operator BasicVector(BasicVectorSerialized v) { return v.V; }
    }

    /// <summary>
    /// A move by a vector, as the translation events of a coordinate system pass it.
    /// </summary>
    [Serializable]
    public class BasicDisplacement : BasicVector
    {
        /// <summary>
        /// No move.
        /// </summary>
        public static BasicDisplacement Default { get { return new BasicDisplacement(); } }
    }
}
