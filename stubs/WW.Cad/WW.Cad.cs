// Stands in for the WW.Cad DXF library (WW.Cad, WW.Math, WW.Drawing), not served here: the model, entity and
// wireframe-drawing types the DXF reader and writer name. It writes and reads plain ASCII DXF (layers, lines,
// arcs, circles, light-weight polylines, texts and points); it draws nothing.
using System.Collections.Generic;

namespace WW.Math
{
    public struct Vector4D
    {
        public double X, Y, Z, W;
    }

    public struct Point3D
    {
        public Point3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X, Y, Z;
    }

    public struct Point2D
    {
        public Point2D(double x, double y) { X = x; Y = y; }
        public double X, Y;
    }
}

namespace WW.Math.Geometry
{
    public class Polyline4D : List<WW.Math.Vector4D> { }
}

namespace WW.Drawing
{
    public struct ArgbColor { }
}

namespace WW.Cad.Model
{
    /// <summary>A drawing: its layers and its entities.</summary>
    public class DxfModel
    {
        public List<Tables.DxfLayer> Layers { get; } = new List<Tables.DxfLayer>();

        public DxfEntityCollection Entities { get; } = new DxfEntityCollection();
    }

    public class DxfEntityCollection : List<Entities.DxfEntity> { }
}

namespace WW.Cad.Model.Tables
{
    public class DxfLayer
    {
        public DxfLayer(string name) { Name = name; }

        public string Name { get; set; }
    }
}

namespace WW.Cad.Model.Entities
{
    using WW.Math;

    public abstract class DxfEntity
    {
        public Tables.DxfLayer Layer { get; set; }

        /// <summary>The entity's true colour as 0xRRGGBB (group 420); null for the layer's colour.</summary>
        public int? Color { get; set; }
    }

    public interface IVertex2DCollection { }

    public class DxfLine : DxfEntity
    {
        public DxfLine() { }
        public DxfLine(Point3D start, Point3D end) { Start = start; End = end; }
        public Point3D Start { get; set; }
        public Point3D End { get; set; }
    }

    /// <summary>An arc counterclockwise about Z from StartAngle to EndAngle (degrees, as the file holds them).</summary>
    public class DxfArc : DxfEntity
    {
        public DxfArc() { }
        public DxfArc(Point3D center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        public Point3D Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }

    public class DxfCircle : DxfEntity
    {
        public DxfCircle() { }
        public DxfCircle(Point3D center, double radius) { Center = center; Radius = radius; }
        public Point3D Center { get; set; }
        public double Radius { get; set; }
    }

    public class DxfLwPolyline : DxfEntity
    {
        public class Vertex
        {
            public Vertex(Point2D position) { Position = position; }
            public Point2D Position { get; set; }
            /// <summary>The tangent of a quarter of the arc's turn to the next vertex; 0 for a straight piece.</summary>
            public double Bulge { get; set; }
        }

        public class VertexCollection : List<Vertex>, IVertex2DCollection { }

        public VertexCollection Vertices { get; } = new VertexCollection();

        public bool Closed { get; set; }
    }

    public class DxfText : DxfEntity
    {
        public DxfText() { }
        public DxfText(string text, Point3D alignmentPoint1, double height) { Text = text; AlignmentPoint1 = alignmentPoint1; Height = height; }
        public string Text { get; set; }
        public Point3D AlignmentPoint1 { get; set; }
        public double Height { get; set; }
        /// <summary>Degrees.</summary>
        public double Rotation { get; set; }
    }

    public class DxfMText : DxfEntity
    {
        public string Text { get; set; }
        public Point3D InsertionPoint { get; set; }
        public double Height { get; set; }
    }

    public class DxfLeader : DxfEntity { }

    public class DxfPoint : DxfEntity
    {
        public DxfPoint() { }
        public DxfPoint(Point3D position) { Position = position; }
        public Point3D Position { get; set; }
    }
}

namespace WW.Cad.IO
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using WW.Cad.Model;
    using WW.Cad.Model.Entities;
    using WW.Cad.Model.Tables;
    using WW.Math;

    /// <summary>Writes a model as an ASCII DXF file: a layer table and the entities.</summary>
    public static class DxfWriter
    {
        public static void Write(string filename, DxfModel model)
        {
            using (StreamWriter w = new StreamWriter(filename))
            {
                void Pair(int code, object value) { w.WriteLine(code.ToString(CultureInfo.InvariantCulture)); w.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture)); }
                void Point(int code, double x, double y, double z) { Pair(code, x); Pair(code + 10, y); Pair(code + 20, z); }
                Pair(0, "SECTION"); Pair(2, "TABLES"); Pair(0, "TABLE"); Pair(2, "LAYER");
                foreach (DxfLayer layer in model.Layers)
                {
                    Pair(0, "LAYER"); Pair(2, layer.Name); Pair(70, 0);
                }
                Pair(0, "ENDTAB"); Pair(0, "ENDSEC");
                Pair(0, "SECTION"); Pair(2, "ENTITIES");
                foreach (DxfEntity e in model.Entities)
                {
                    string type = e is DxfLine ? "LINE" : e is DxfArc ? "ARC" : e is DxfCircle ? "CIRCLE" : e is DxfLwPolyline ? "LWPOLYLINE" : e is DxfText ? "TEXT" : e is DxfMText ? "MTEXT" : e is DxfPoint ? "POINT" : null;
                    if (type == null)
                        continue;
                    Pair(0, type);
                    Pair(8, e.Layer?.Name ?? "0");
                    if (e.Color.HasValue)
                        Pair(420, e.Color.Value);
                    switch (e)
                    {
                        case DxfLine l: Point(10, l.Start.X, l.Start.Y, l.Start.Z); Point(11, l.End.X, l.End.Y, l.End.Z); break;
                        case DxfArc a: Point(10, a.Center.X, a.Center.Y, a.Center.Z); Pair(40, a.Radius); Pair(50, a.StartAngle); Pair(51, a.EndAngle); break;
                        case DxfCircle c: Point(10, c.Center.X, c.Center.Y, c.Center.Z); Pair(40, c.Radius); break;
                        case DxfLwPolyline p:
                            Pair(90, p.Vertices.Count); Pair(70, p.Closed ? 1 : 0);
                            foreach (DxfLwPolyline.Vertex v in p.Vertices) { Pair(10, v.Position.X); Pair(20, v.Position.Y); if (v.Bulge != 0) Pair(42, v.Bulge); }
                            break;
                        case DxfText t: Point(10, t.AlignmentPoint1.X, t.AlignmentPoint1.Y, t.AlignmentPoint1.Z); Pair(40, t.Height); Pair(50, t.Rotation); Pair(1, t.Text); break;
                        case DxfMText m: Point(10, m.InsertionPoint.X, m.InsertionPoint.Y, m.InsertionPoint.Z); Pair(40, m.Height); Pair(1, m.Text); break;
                        case DxfPoint pt: Point(10, pt.Position.X, pt.Position.Y, pt.Position.Z); break;
                    }
                }
                Pair(0, "ENDSEC"); Pair(0, "EOF");
            }
        }
    }

    /// <summary>Reads the layers and the entities of the kinds above from an ASCII DXF file; others are skipped.</summary>
    public static class DxfReader
    {
        public static DxfModel Read(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            List<KeyValuePair<int, string>> pairs = new List<KeyValuePair<int, string>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
                pairs.Add(new KeyValuePair<int, string>(int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture), lines[i + 1].Trim()));

            DxfModel model = new DxfModel();
            DxfLayer Layer(string name)
            {
                DxfLayer found = model.Layers.FirstOrDefault(l => l.Name == name);
                if (found == null) model.Layers.Add(found = new DxfLayer(name));
                return found;
            }
            string section = null;
            for (int i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Key != 0)
                    continue;
                string type = pairs[i].Value;
                if (type == "SECTION") { section = pairs[i + 1].Value; continue; }
                // The group codes of this record, up to the next record.
                int end = i + 1;
                while (end < pairs.Count && pairs[end].Key != 0) end++;
                List<KeyValuePair<int, string>> record = pairs.GetRange(i + 1, end - i - 1);
                string Text(int code) => record.Where(p => p.Key == code).Select(p => p.Value).FirstOrDefault();
                double Number(int code) => double.Parse(Text(code) ?? "0", CultureInfo.InvariantCulture);
                Point3D Point(int code) => new Point3D(Number(code), Number(code + 10), Number(code + 20));

                if (section == "TABLES" && type == "LAYER" && Text(2) != null)
                {
                    Layer(Text(2));
                    continue;
                }
                if (section != "ENTITIES")
                    continue;
                DxfEntity entity;
                switch (type)
                {
                    case "LINE": entity = new DxfLine(Point(10), Point(11)); break;
                    case "ARC": entity = new DxfArc(Point(10), Number(40), Number(50), Number(51)); break;
                    case "CIRCLE": entity = new DxfCircle(Point(10), Number(40)); break;
                    case "TEXT": entity = new DxfText(Text(1), Point(10), Number(40)) { Rotation = Number(50) }; break;
                    case "MTEXT": entity = new DxfMText { Text = Text(1), InsertionPoint = Point(10), Height = Number(40) }; break;
                    case "POINT": entity = new DxfPoint(Point(10)); break;
                    case "LWPOLYLINE":
                        DxfLwPolyline polyline = new DxfLwPolyline { Closed = ((int)Number(70) & 1) != 0 };
                        foreach (KeyValuePair<int, string> p in record.Where(p => p.Key == 10 || p.Key == 20 || p.Key == 42))
                        {
                            double value = double.Parse(p.Value, CultureInfo.InvariantCulture);
                            if (p.Key == 10) polyline.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(value, 0)));
                            else if (p.Key == 20) polyline.Vertices[polyline.Vertices.Count - 1].Position = new Point2D(polyline.Vertices[polyline.Vertices.Count - 1].Position.X, value);
                            else if (p.Key == 42) polyline.Vertices[polyline.Vertices.Count - 1].Bulge = value;
                        }
                        entity = polyline;
                        break;
                    default: continue;
                }
                entity.Layer = Layer(Text(8) ?? "0");
                if (Text(420) != null)
                    entity.Color = int.Parse(Text(420), CultureInfo.InvariantCulture);
                model.Entities.Add(entity);
            }
            return model;
        }
    }
}

namespace WW.Cad.Drawing
{
    using System.Collections.Generic;
    using WW.Cad.Model.Entities;
    using WW.Drawing;
    using WW.Math;
    using WW.Math.Geometry;

    public interface IShape4D { }

    public class DrawContext
    {
        public class Wireframe : DrawContext { }
    }

    /// <summary>Receives an entity's wireframe drawing, one call per dot, line, path or shape.</summary>
    public abstract class BaseWireframeGraphicsFactory
    {
        public abstract void CreateDot(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D position);

        public abstract void CreateLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end);

        public abstract void CreatePath(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor);

        public abstract void CreatePathAsOne(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor);

        public abstract void CreateShape(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IShape4D shape);
    }
}
