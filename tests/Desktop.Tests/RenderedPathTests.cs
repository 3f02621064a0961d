using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using FenreLor;
using GarviZo;
using ObveRex;
using PririRen;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class RenderedPathTests
    {
        private class Geometry : RenderedGeometry
        {
            public override BasicMatrix WorldTransform { get; set; }
            public override BasicMatrix TextureTransform { get; set; }
            public override bool Render() { return true; }
            public override bool Commit() { return true; }
            public override bool RenderTextured() { return true; }
            public override bool RenderColored() { return true; }
            public override bool RenderLines(uint index = 0, uint count = uint.MaxValue) { return true; }
            public override bool RenderTriangles(uint index = 0, uint count = uint.MaxValue) { return true; }
            public List<System.Tuple<Color, BasicTriangle>> Triangles { get { return triangles; } }
            public List<System.Tuple<Color, BasicLine>> Lines { get { return lines; } }
        }

        private static double Area(BasicTriangle t)
        {
            return System.Math.Abs((t.p1.x - t.p0.x) * (t.p2.y - t.p0.y) - (t.p1.y - t.p0.y) * (t.p2.x - t.p0.x)) / 2;
        }

        [Fact]
        public void FillsAConcavePathWithTheBrushAndStrokesItWithThePen()
        {
            Geometry g = new Geometry();
            GraphicsPath p = new GraphicsPath();
            // An L: 3 x 3 square without its top right 2 x 2 corner, area 5.
            p.AddPolygon(new[] { new PointF(0, 0), new PointF(3, 0), new PointF(3, 1), new PointF(1, 1), new PointF(1, 3), new PointF(0, 3) });
            g.SetOpaqueFillBrush(Color.FromArgb(10, Color.Red));
            g.SetStrokeBrush(HatchStyle.DarkUpwardDiagonal, Color.Blue, Color.Transparent);
            g.FillGraphicsPath(p);
            g.StrokeGraphicsPath(p);

            Assert.Equal(4, g.Triangles.Count);
            Assert.Equal(5, g.Triangles.Sum(t => Area(t.Item2)), 6);
            Assert.All(g.Triangles, t => Assert.Equal(Color.Red.ToArgb(), t.Item1.ToArgb()));
            Assert.Equal(6, g.Lines.Count);
            Assert.All(g.Lines, l => Assert.Equal(Color.Blue, l.Item1));

            g.SetStrokePen(Color.Green, 2);
            g.FillCircle(new BasicPoint(0, 0), 1);
            Assert.Equal(28, g.Triangles.Count);
            Assert.Equal(System.Math.PI, g.Triangles.Skip(4).Sum(t => Area(t.Item2)), 1);
        }

        [Fact]
        public void AnInteractivePathIsHitNearItsOutlineAndDraggedWhole()
        {
            List<IBasicGeometry> square = new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 0), new BasicPoint(20, 0)),
                new BasicLine(new BasicPoint(20, 0), new BasicPoint(20, 20)),
                new BasicLine(new BasicPoint(20, 20), new BasicPoint(0, 20)),
                new BasicLine(new BasicPoint(0, 20), new BasicPoint(0, 0)),
            };
            CompositeGeometry path = CompositeGeometry.Over(square);
            BasicPickVector near = new BasicPickVector(new BasicPoint(5, 1), new BasicPoint(5, 1, -1));
            BasicPickVector far = new BasicPickVector(new BasicPoint(10, 10), new BasicPoint(10, 10, -1));

            Assert.True(path.HitTest(near).Hit);
            Assert.False(path.HitTest(far).Hit);
            Assert.Null(path.Validate());
            Assert.Equal(5, path.ConvertToPolyLine().Count);

            path.Interact(near, new BasicPickVector(new BasicPoint(7, 4), new BasicPoint(7, 4, -1)), InteractionFlags.NormalDrag, 0.5);
            Assert.True(square[0].StartPoint.SameAs(new BasicPoint(1, 1.5), 1e-9));

            square.RemoveAt(3);
            Assert.NotNull(path.Validate());
        }

        [Fact]
        public void CornerPointsFollowATransformAndKeepIt()
        {
            BasicMatrix corners = new BasicMatrix(new[] { new BasicPoint(0, 0), new BasicPoint(1, 0), new BasicPoint(1, 1), new BasicPoint(0, 1) });
            BasicMatrix moved = corners.MultiplyMatrixWith(BasicMatrix.MakeTranslation(2, 3, 0));

            Assert.Equal(new[] { 2.0, 3, 3, 3, 3, 4, 2, 4 }, moved.Matrix.Select(u => u.Number));
            Assert.Equal(new PointF(7, 8), moved.TransformPoint(new System.Drawing.Point(5, 5)));
        }
    }
}
