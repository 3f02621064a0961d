using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FENDETOSecurity;
using Gallevan;
using GarviZo;
using PririRen;
using SlimDX;
using TelneVex;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class ValtaVelViewTests
    {
        /// <summary>
        /// The layout editor's view, with the mouse events a user's hand would raise.
        /// </summary>
        class HandDrivenView : D3DView
        {
            public void Move(int x, int y, MouseButtons b = MouseButtons.None) { OnMouseMove(new MouseEventArgs(b, 0, x, y, 0)); }
            public void Down(int x, int y, MouseButtons b) { OnMouseDown(new MouseEventArgs(b, 1, x, y, 0)); }
            public void Up(int x, int y, MouseButtons b) { OnMouseUp(new MouseEventArgs(b, 1, x, y, 0)); }
            public void Wheel(int x, int y, int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, x, y, delta)); }
        }

        static Camera TopCamera()
        {
            Camera camera = new Camera { NearPlane = 1, FarPlane = 5000, Width = 400, Height = 300 };
            camera.Viewport = new SlimDX.Direct3D9.Viewport { Width = 400, Height = 300, MinZ = 0, MaxZ = 1 };
            camera.SetTargetPosition(100, 50, 0);
            camera.SetCameraPosition(100, 50, -1000);
            return camera;
        }

        [Fact]
        public void CameraMapsWorldToScreenAndBackAndMovesAsTold()
        {
            Assert.Equal(Math.PI, Camera.DegreeToRadian(180), 5);
            Camera camera = TopCamera();
            Assert.Equal(new[] { 100f, 50f, -1000f }, new[] { camera.X, camera.Y, camera.Z });
            Assert.Equal(1000, camera.Distance, 3);

            // The target is at the viewport's centre; +x is to the right, +y up the screen.
            Vector3 center = camera.GetScreenCoordinate(100, 50, 0, Matrix.Identity);
            Assert.Equal(200, center.X, 2);
            Assert.Equal(150, center.Y, 2);
            Vector3 right = camera.GetScreenCoordinate(150, 80, 0, Matrix.Identity);
            Assert.True(right.X > 200 && right.Y < 150);
            Vector3 back = camera.GetWorldCoordinate(right.X, right.Y, right.Z);
            Assert.Equal(150, back.X, 1);
            Assert.Equal(80, back.Y, 1);

            float pixel = camera.GetPixelSize();
            camera.Zoom(0.5f);
            Assert.Equal(500, camera.Distance, 2);
            Assert.Equal(pixel / 2, camera.GetPixelSize(), 4);

            // Zooming on a screen point keeps the world point under it.
            Vector3 under = camera.GetWorldCoordinate(right.X, right.Y, camera.GetScreenCoordinate(0, 0, 0, Matrix.Identity).Z);
            camera.ZoomOnScreenPoint(0.5f, right.X, right.Y);
            Vector3 still = camera.GetScreenCoordinate(under.X, under.Y, under.Z, Matrix.Identity);
            Assert.Equal(right.X, still.X, 1);
            Assert.Equal(right.Y, still.Y, 1);

            camera.MoveCameraAndTarget(10, 0, 0);
            Assert.Equal(new Vector3(camera.X - camera.TargetX, camera.Y - camera.TargetY, camera.Z - camera.TargetZ).Length(), camera.Distance, 3);
        }

        [Fact]
        public void CameraRotatesAboutAPointAndSplitsIntoTiles()
        {
            Camera camera = TopCamera();
            Matrix before = camera.GetViewMatrix();
            camera.RotateAroundPoint(0, Camera.DegreeToRadian(90), new BasicPoint(100, 50, 0));
            Assert.NotEqual(before.M33, camera.GetViewMatrix().M33);
            Assert.Equal(1000, Math.Sqrt(Math.Pow(camera.X - 100, 2) + Math.Pow(camera.Y - 50, 2) + camera.Z * camera.Z), 1);
            Assert.Equal(0, camera.Z, 1);
            Assert.Equal(new Vector3(100, 50, 0).X, camera.TargetX, 3);

            // The top-left tile of a 2 x 2 split shows the top-left quarter's centre in its middle.
            camera = TopCamera();
            Vector3 quarter = camera.GetWorldCoordinate(100, 75, camera.GetScreenCoordinate(100, 50, 0, Matrix.Identity).Z);
            Camera tile = camera.GetTile(0, 0, 2);
            Vector3 onTile = tile.GetScreenCoordinate(quarter.X, quarter.Y, quarter.Z, Matrix.Identity);
            Assert.Equal(200, onTile.X, 1);
            Assert.Equal(150, onTile.Y, 1);
            Assert.Equal(100, camera.TargetX);
        }

        [Fact]
        public void LayoutViewFitsPansZoomsRotatesAndPicksThePartUnderTheCursor()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                mainForm.OpenProduct(new TelneVexCreator());
                TelneVexForm editor = Assert.IsType<TelneVexForm>(mainForm.ProductControl());
                HandDrivenView view = new HandDrivenView { Size = new Size(400, 300) };
                editor.Context3DControl = new Context3DControl { D3DView = view, Dock = DockStyle.Fill };
                editor.Context3DControl.Controls.Add(view);
                editor.Controls.Add(editor.Context3DControl);
                Assert.False(view.InitializeEngine());

                // Two parts side by side; the fitted view shows the whole layout.
                var parts = new List<BasicL2D> { new BasicL2D(new BasicPoint(0, 0), new BasicVector(100, 100)), new BasicL2D(new BasicPoint(200, 0), new BasicVector(100, 100)) };
                view.FitNestView(new BoundingBox(0, 0, 300, 100));
                PointF leftCorner = view.GetScreenCoordinate(new BasicPoint(0, 0));
                PointF rightCorner = view.GetScreenCoordinate(new BasicPoint(300, 100));
                Assert.InRange(leftCorner.X, 0, 200);
                Assert.InRange(rightCorner.X, 200, 400);
                Assert.True(rightCorner.Y < leftCorner.Y);

                // A screen point maps to the layout point under it and back.
                BasicPoint world = view.GetWorldCoordinate(new BasicPoint(leftCorner.X, leftCorner.Y));
                Assert.Equal(0, world.x, 2);
                Assert.Equal(0, world.y, 2);

                // The pick line under the cursor meets the second part, not the first.
                PointF overSecond = view.GetScreenCoordinate(new BasicPoint(250, 50));
                view.Move((int)overSecond.X, (int)overSecond.Y);
                BasicPoint hit;
                Assert.True(new BasicPlane().Intersect(view.GetPickLine(), out hit));
                Assert.Equal(1, parts.FindIndex(part => part.PointInPolygon(hit)));

                // Middle drag pans: the layout point follows the mouse.
                view.Down(200, 150, MouseButtons.Middle);
                view.Move(250, 150, MouseButtons.Middle);
                view.Up(250, 150, MouseButtons.Middle);
                Assert.Equal(overSecond.X + 50, view.GetScreenCoordinate(new BasicPoint(250, 50)).X, 0);

                // The wheel zooms in about the cursor.
                float pixel = view.GetPixelSize();
                view.Wheel(100, 100, 120);
                Assert.True(view.GetPixelSize() < pixel);

                // A right drag in the preview half turns its camera.
                view.ViewTargetPercent = 0.5f;
                view.Size = new Size(402, 300);
                view.FitPreviewView(new BoundingBox(0, 0, 300, 100));
                view.SetActiveView(D3DView.CamView.PreviewView);
                Vector3 axis = view.GetScreenXAxis();
                view.Down(300, 150, MouseButtons.Right);
                view.Move(340, 150, MouseButtons.Right);
                view.Up(340, 150, MouseButtons.Right);
                Assert.True(view.IsCameraPreview());
                Assert.NotEqual(axis.X, view.GetScreenXAxis().X, 3);
            }
        }
    
        [Fact]
        public void LayerTargetDrawsWorldMillimetresAsPixelsAndTheCropFollowsItsHandles()
        {
            using (RenderLayerTarget target = new RenderLayerTarget(100, 80) { Scaling = new MillimetersPerPixel(0.5) })
            {
                target.Fill(Color.White);
                Assert.False(target.Render(new BasicLine(new BasicPoint(5, 10), new BasicPoint(25, 10))));
                target.StartRender();
                target.SetColor(Color.Black);
                Assert.True(target.Render(new BasicLine(new BasicPoint(5, 10), new BasicPoint(25, 10))));
                target.StopRender();
                Assert.True(target.BufferedTarget.Bitmap.GetPixel(30, 20).R < 128);
                Assert.Equal(255, target.BufferedTarget.Bitmap.GetPixel(30, 40).R);
                BasicPoint world = target.GetWorldCoordinate(new BasicPoint(30, 20));
                Assert.Equal(15, world.x, 6);
                Assert.Equal(10, world.y, 6);
            }

            CropLayer crop = new CropLayer(100, 80);
            Assert.True(crop.InStartingPosition);
            bool cursorChanged;
            Assert.True(crop.MouseButtonDown(MouseButtons.Left, new PointF(1, 1)));
            Assert.True(crop.MouseMove(new PointF(1, 1), new PointF(11, 6), out cursorChanged));
            Assert.True(crop.MouseButtonUp(MouseButtons.Left, new PointF(11, 6)));
            Assert.Equal(Rectangle.FromLTRB(10, 5, 100, 80), crop.GetCropAsRectangle());
            Assert.False(crop.InStartingPosition);
            Assert.False(crop.MouseButtonDown(MouseButtons.Left, new PointF(50, 40)));
            crop.MouseMove(new PointF(50, 40), new PointF(100, 60), out cursorChanged);
            Assert.True(cursorChanged);
            Assert.Equal(Cursors.SizeWE, crop.CurrentCursor);

            // A drag from empty ground draws a new zone, whose far corner then follows the mouse.
            L2DLayer zones = new L2DLayer { DragNewRect = true };
            int changes = 0;
            zones.L2DChanged += () => changes++;
            Assert.True(zones.MouseButtonDown(MouseButtons.Left, new PointF(10, 10)));
            Assert.True(zones.MouseMove(new PointF(10, 10), new PointF(50, 40), out cursorChanged));
            Assert.True(zones.MouseButtonUp(MouseButtons.Left, new PointF(50, 40)));
            Assert.Equal(1, zones.L2DCount);
            PririRen.BoundingBox zone = zones.GetL2DAtIndex(0).BoundingBox;
            Assert.Equal(new[] { 10.0, 10.0, 50.0, 40.0 }, new[] { zone.MinX, zone.MinY, zone.MaxX, zone.MaxY });
            Assert.True(changes > 0);
        }
    
        [Fact]
        public void Direct3D11ViewFitsAndMapsScreenToLayoutWithoutADevice()
        {
            using (Form form = new Form { ClientSize = new Size(400, 300) })
            using (D3D11View view = new D3D11View { Dock = DockStyle.Fill })
            {
                form.Controls.Add(view);
                view.FitNestView(new BoundingBox(0, 0, 300, 100));
                BasicPoint middle = view.GetWorldCoordinate(new BasicPoint(200, 150));
                Assert.Equal(150, middle.x, 1);
                Assert.Equal(50, middle.y, 1);
                float pixel = view.CalculatePixelSize();
                view.KeyCommand(Keys.Add);
                Assert.True(view.CalculatePixelSize() < pixel);
                view.KeyCommand(Keys.Right);
                Assert.True(view.GetWorldCoordinate(new BasicPoint(200, 150)).x > 150);
            }
        }
    }
}
