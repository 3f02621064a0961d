// Stands in for the WW.Cad DXF library (WW.Cad, WW.Math, WW.Drawing), not served here: the model, entity and
// wireframe-drawing types the DXF reader names. A plain stand-in: it reads and draws nothing.
using System.Collections.Generic;

namespace WW.Math
{
    public struct Vector4D
    {
        public double X, Y, Z, W;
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
    public class DxfModel { }

    public class DxfEntityCollection : List<Entities.DxfEntity> { }
}

namespace WW.Cad.Model.Tables
{
    public class DxfLayer { }
}

namespace WW.Cad.Model.Entities
{
    public abstract class DxfEntity { }

    public interface IVertex2DCollection { }

    public class DxfLine : DxfEntity { }

    public class DxfArc : DxfEntity { }

    public class DxfCircle : DxfEntity { }

    public class DxfLwPolyline : DxfEntity { }

    public class DxfText : DxfEntity { }

    public class DxfMText : DxfEntity { }

    public class DxfLeader : DxfEntity { }

    public class DxfPoint : DxfEntity { }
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
