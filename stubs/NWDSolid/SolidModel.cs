// Stand-in for the maker's solid-model library, which no registry serves: only the types and
// members the editor's counter handlers (ObtaNor/TelneVex/*Handler.cs) call. The model is plain:
// counters keep a turn about their axis, a polish flag and a placement; edges keep their two
// vertices; models keep their parts and drop a removed one; transactions run their actions.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NWDSolid
{
    public struct Vector3D
    {
        public double X, Y, Z;

        public Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }

        public static double Length(Vector3D v) { return Math.Sqrt(Dot(v, v)); }

        public static Vector3D Normalize(Vector3D v) { double l = Length(v); return l == 0 ? v : v * (1 / l); }

        public static double Dot(Vector3D a, Vector3D b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Vector3D operator +(Vector3D a, Vector3D b) { return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }

        public static Vector3D operator -(Vector3D a, Vector3D b) { return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }

        public static Vector3D operator *(Vector3D a, double s) { return new Vector3D(a.X * s, a.Y * s, a.Z * s); }

        public override string ToString() { return X + ", " + Y + ", " + Z; }
    }

    /// <summary>
    /// A rotation as a unit quaternion.
    /// </summary>
    public struct Quaternion
    {
        public double W, X, Y, Z;

        public Quaternion(double w, double x, double y, double z) { W = w; X = x; Y = y; Z = z; }

        /// <summary>
        /// The inverse rotation; the identity for a zero quaternion.
        /// </summary>
        public static Quaternion SafeInverse(Quaternion q)
        {
            double n = q.W * q.W + q.X * q.X + q.Y * q.Y + q.Z * q.Z;
            return n == 0 ? new Quaternion(1, 0, 0, 0) : new Quaternion(q.W / n, -q.X / n, -q.Y / n, -q.Z / n);
        }

        public static Vector3D operator *(Quaternion q, Vector3D v)
        {
            // v' = v + 2w(u x v) + 2u x (u x v), u the vector part
            Vector3D u = new Vector3D(q.X, q.Y, q.Z);
            Vector3D t = Cross(u, v) * 2;
            return v + t * q.W + Cross(u, t);
        }

        private static Vector3D Cross(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }
    }

    /// <summary>
    /// A turn by Angle (radians) about Axis through Point.
    /// </summary>
    public class Matrix
    {
        public Vector3D Axis { get; }
        public Vector3D Point { get; }
        public double Angle { get; }

        public Matrix(Vector3D axis, Vector3D point, double angle) { Axis = axis; Point = point; Angle = angle; }
    }

    public static class Undoable
    {
        public delegate void EmptyEvent(object sender, EventArgs e);
    }

    /// <summary>
    /// A list of model changes run together.
    /// </summary>
    public class UndoableTransaction
    {
        private readonly List<Action> actions = new List<Action>();

        public void Add(Action action) { actions.Add(action); }

        public void Invoke(object sender, EventArgs e)
        {
            foreach (Action action in actions.ToArray())
                action();
            actions.Clear();
        }

        public static UndoableTransaction operator +(UndoableTransaction a, UndoableTransaction b)
        {
            a.actions.AddRange(b.actions);
            return a;
        }
    }

    public class UndoArgs
    {
        public UndoableTransaction Transaction { get; set; }
    }

    /// <summary>
    /// How a model is copied: how each element is copied and which elements are left out.
    /// </summary>
    public class RecursiveCopy
    {
        public Func<PickPoint, PickPoint, PickPoint> Copy { get; }
        public Func<PickPoint, PickPoint, bool> Skip { get; }

        public RecursiveCopy(Func<PickPoint, PickPoint, PickPoint> copy, object parentMap, object guidMap, Func<PickPoint, PickPoint, bool> skip)
        {
            Copy = copy;
            Skip = skip;
        }
    }

    /// <summary>
    /// Any element of a solid model that can be picked.
    /// </summary>
    public class PickPoint
    {
        public Guid Guid { get; set; } = Guid.NewGuid();
        public PickPoint Parent { get; set; }
    }

    public class Surface : PickPoint
    {
        public SolidModel ParentSolidModel { get; set; }
        public Vector3D GlobalZAxis { get; set; } = new Vector3D(0, 0, 1);
    }

    public class SolidModel : PickPoint
    {
        public List<PickPoint> Parts { get; } = new List<PickPoint>();

        public void Add(PickPoint part)
        {
            part.Parent = this;
            Parts.Add(part);
        }

        /// <summary>
        /// Turns each counter of the model; with a transaction the turn runs when it is invoked.
        /// </summary>
        public void ModelRotate(UndoableTransaction trans, Matrix rotation, Undoable.EmptyEvent done)
        {
            Action turn = () =>
            {
                foreach (PickPoint part in Parts)
                    (part as Counter)?.ModelRotate(null, rotation, null);
                done?.Invoke(this, EventArgs.Empty);
            };
            if (trans == null) turn(); else trans.Add(turn);
        }

        /// <summary>
        /// A copy of the model beside it (in the same parent): each part copied by the copy rule,
        /// a part the skip rule refuses is left as it is.
        /// </summary>
        public PickPoint CopyElement(Guid guid, UndoArgs args, RecursiveCopy copy)
        {
            SolidModel union = new SolidModel();
            Surface surface = new Surface { ParentSolidModel = union };
            foreach (PickPoint part in Parts)
            {
                PickPoint copied = part is Counter counter ? counter.Clone(surface) : copy.Copy(part, null);
                union.Add(copied);
            }
            (Parent as SolidModel)?.Add(union);
            return union;
        }

        public void ModelRegenerateParts() { }
    }

    public class NWDSolidModel : SolidModel
    {
        /// <summary>
        /// Takes the element (the model itself when none is named) out of its parent.
        /// </summary>
        public void ModelRemove(PickPoint element, UndoArgs args, string name)
        {
            PickPoint removed = element ?? this;
            (removed.Parent as SolidModel)?.Parts.Remove(removed);
            removed.Parent = null;
        }
    }

    public class Counter : PickPoint
    {
        public Vector3D AxisInWorld { get; set; } = new Vector3D(0, 0, 1);
        public Surface ParentSurface { get; set; }

        /// <summary>
        /// The turn about the counter's axis since it was placed (radians).
        /// </summary>
        public double Rotation { get; private set; }
        public bool Polished { get; private set; }

        public void ModelRotate(UndoableTransaction trans, Matrix rotation, Undoable.EmptyEvent done)
        {
            Action turn = () => { Rotation += rotation.Angle; done?.Invoke(this, EventArgs.Empty); };
            if (trans == null) turn(); else trans.Add(turn);
        }

        public void ModelResetPlacement() { Rotation = 0; }

        public void TogglePolish(UndoableTransaction trans, UndoArgs args)
        {
            Action toggle = () => Polished = !Polished;
            if (trans == null) toggle(); else trans.Add(toggle);
        }

        public void ModelRegenerate(bool full) { }

        internal Counter Clone(Surface surface)
        {
            Counter copy = (Counter)MemberwiseClone();
            copy.Guid = Guid.NewGuid();
            copy.ParentSurface = surface;
            return copy;
        }
    }

    public class Coping : Counter { }
    public class Obelisk : Counter { }
    public class FullBullnose : Counter { }
    public class ShortBullnose : Counter { }
    public class Seat : Counter { }
    public class MitredSeat : Counter { }
    public class Ogee : Counter { }

    public class Vertex : PickPoint
    {
        public Vector3D Position { get; set; }
        public int RadiusMode { get; set; }
        public double Radius { get; set; }
        public int RadiusSample { get; set; }
        public int ChamferMode { get; set; }
        public double ChamferAngle { get; set; }
        public int ChamferSample { get; set; }
    }

    /// <summary>
    /// An edge between two vertices (Parts[0] the start, Parts[1] the end).
    /// </summary>
    public class Edge : PickPoint
    {
        public List<PickPoint> Parts { get; } = new List<PickPoint>();

        public Edge(Vector3D start, Vector3D end)
        {
            Parts.Add(new Vertex { Position = start, Parent = this });
            Parts.Add(new Vertex { Position = end, Parent = this });
        }

        /// <summary>
        /// A vertex to put into an edge: at position, with its rounding and chamfer.
        /// </summary>
        public Edge(Vector3D position, int radiusMode, double radius, int radiusSample, int chamferMode, double chamferAngle, int chamferSample)
        {
            Parts.Add(new Vertex { Position = position, RadiusMode = radiusMode, Radius = radius, RadiusSample = radiusSample, ChamferMode = chamferMode, ChamferAngle = chamferAngle, ChamferSample = chamferSample, Parent = this });
        }

        public Vector3D GlobalStart { get { return ((Vertex)Parts[0]).Position; } }
        public Vector3D GlobalEnd { get { return ((Vertex)Parts[Parts.Count - 1]).Position; } }

        /// <summary>
        /// The hidden vertices that join from to to (none are needed between two points).
        /// </summary>
        public static List<Vertex> InvisibleVertexInsert(Vector3D from, Vector3D to) { return new List<Vertex>(); }

        /// <summary>
        /// Puts the vertex of listVertex in place of the vertex at index.
        /// </summary>
        public void ReplacePart(int index, Edge listVertex, List<Vertex> listVertexList, List<Vertex> replaceVertexList, bool isCopy, Undoable.EmptyEvent done)
        {
            Vertex vertex = (Vertex)listVertex.Parts[0];
            vertex.Parent = this;
            Parts[index] = vertex;
            done?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The 3D view's overlay: redrawn when a change ends; its camera gives the view's turn.
    /// </summary>
    public class HUD
    {
        public static HUD Instance { get; } = new HUD();
        public Overlay Overlay { get; } = new Overlay();
    }

    public class Overlay
    {
        public CameraAxes CameraForAxes { get; } = new CameraAxes();
        public int Updates { get; private set; }
        public void EndUpdate(object sender, EventArgs e) { EndUpdate(); }
        public void EndUpdate() { Updates++; }
    }

    public class CameraAxes
    {
        public Quaternion MyCameraVector { get; set; } = new Quaternion(1, 0, 0, 0);
    }

    public static class History
    {
        public static void Log(string text) { Trace.WriteLine(text); }
    }

    public static class Utility
    {
        public static void LogToFile(string text) { Trace.WriteLine(text); }
    }

    public static class Utilities
    {
        public static class Functions
        {
            public static double DegToRad(double degrees) { return degrees * Math.PI / 180; }
        }
    }
}
