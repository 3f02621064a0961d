/*
 * Pairs a frame matrix with an optional name, and the static World system sits on the identity
 * matrix. Two systems are equal when their names match and their frames compare equal under
 * BasicMatrix's == operator, and the hash combines the name and the frame with XOR. In debug
 * builds, the frame constructor and the Frame setter assert that the matrix isn't read-only.
 */
using System.Diagnostics;

namespace GarviZo
{
    [DebuggerDisplay("{name}, {frame}")]
    public class CoordinateSystem
    {
        static public readonly CoordinateSystem World = new CoordinateSystem(BasicMatrix.Identity, "World");

        public string Name { get { return name; } }
        virtual public BasicMatrix Frame { get { return frame; } set { Debug.Assert(!frame.isReadOnly); frame = value; } }

        private string name = null;
        private BasicMatrix frame = null;

        /// <summary>
        /// An unnamed system on the identity frame.
        /// </summary>
        public CoordinateSystem() : this(BasicMatrix.CreateIdentity())
        {
        }

        public CoordinateSystem(BasicMatrix frame, string name = null)
        {
            this.frame = frame;
            Debug.Assert(!frame.isReadOnly);
            this.name = name;
        }
        /// <summary>
        /// Stores the object that the other system's Frame returns, not a copy, so with the base
        /// getter both systems share one BasicMatrix; Clone is the route that copies the frame.
        /// </summary>
        public CoordinateSystem(CoordinateSystem coordinateSystem, string name = null)
        {
            this.frame = coordinateSystem.Frame;
            this.name = name;
        }

        /// <summary>
        /// A copy with the same name and its own copy of the frame.
        /// </summary>
        public object Clone()
        {
            return new CoordinateSystem(frame.Clone(), name);
        }

        public override bool Equals(object obj)
        {
            CoordinateSystem other = obj as CoordinateSystem;
            if (other == null) return false;
            return name == other.name && frame == other.frame;
        }

        public override int GetHashCode()
        {
            // A null name contributes 0 to the XOR.
            return (name == null ? 0 : name.GetHashCode()) ^ frame.GetHashCode();
        }
    }
}
