/*
 * Models a four-cornered crop region over an image in pixel coordinates, with y growing downward
 * and corners held within 0..maxX by 0..maxY. HitTest names the corner or side under the pointer,
 * and Drag moves that handle or the whole region. While the crop may not bend, dragging a corner
 * also moves its neighbours so the shape stays an axis-aligned rectangle. Render shades the image
 * outside the region, outlines it and draws square handles with GDI+. BinarySerializeOut and
 * CreateFrom share one binary layout, also offered as base-64 text, and AsTestConstructor prints
 * the same state as C# source.
 */
using GarviZo;
using PririRen;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.IO;
using PelleVio;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
    public class Crop : ITestCaptureSupport
    {
        #region Fields
        /// <summary>
        /// Upper corners have the smaller y, since y grows downward.
        /// </summary>
        private BasicPoint lowerLeft;
        private BasicPoint upperLeft;
        private BasicPoint lowerRight;
        private BasicPoint upperRight;
        /// <summary>
        /// Fills the corner handles in DrawHandle.
        /// </summary>
        private Brush solidFillBrush = Brushes.White;
        private bool bendable;
        /// <summary>
        /// Inclusive upper bounds for corner coordinates, whose lower bound is 0; also the area
        /// Render shades by default.
        /// </summary>
        private int maxX;
        private int maxY;
        #endregion
        #region Properties
        public BasicPoint LowerLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lowerLeft;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only this corner is clamped and stored, and the other corners are not adjusted
                // even when the crop may not bend, unlike in Drag; the same holds for the other
                // three setters.
                lowerLeft = ClampToBounds(value);
            }
        }

        public BasicPoint UpperLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return upperLeft;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                upperLeft = ClampToBounds(value);
            }
        }

        public BasicPoint LowerRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lowerRight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lowerRight = ClampToBounds(value);
            }
        }

        public BasicPoint UpperRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return upperRight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                upperRight = ClampToBounds(value);
            }
        }
        /// <summary>
        /// A copy of the corner, so the caller's changes do not move the crop. The same holds for
        /// GetLR, GetUL and GetUR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetLL()
        {
            return lowerLeft.Clone();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetLR()
        {
            return lowerRight.Clone();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetUL()
        {
            return upperLeft.Clone();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetUR()
        {
            return upperRight.Clone();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicPoint ClampToBounds(BasicPoint point)
        {
            // Holds each coordinate to 0..max: with maxX 100 and maxY 80, (-5, 120) becomes (0,
            // 80). A new point is returned, so the caller's object is never stored.
            return new BasicPoint(System.Math.Max(0, System.Math.Min(maxX, point.x)), System.Math.Max(0, System.Math.Min(maxY, point.y)));
        }
        public Brush SolidFillBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return solidFillBrush;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                solidFillBrush = value;
            }
        }

        /// <summary>
        /// NONE also serves as the whole-crop handle in the three-argument Drag.
        /// </summary>
        public enum GrabHandle
        {
            NONE,
            UL,
            UR,
            LR,
            LL,
            TOP,
            RIGHT,
            BOTTOM,
            LEFT
        }

        public bool Bendable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return bendable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bendable = value;
                // Turning bending off squares the crop at once from its upper-left and lower-right
                // corners; turning it on leaves the corners as they are.
                StraightenCorners();
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// A zero-sized crop at the origin with bounds 0, so every point clamps to (0, 0) until
        /// SetMax raises them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop()
            : this(0, 0, 0, 0)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop(BasicPoint rll, BasicPoint rul, BasicPoint rlr, BasicPoint rur, bool rbendable, int rmaxX, int rmaxY)
        {
            // The bounds are set first because ClampToBounds reads them.
            maxX = rmaxX;
            maxY = rmaxY;
            bendable = rbendable;
            lowerLeft = ClampToBounds(rll);
            upperLeft = ClampToBounds(rul);
            lowerRight = ClampToBounds(rlr);
            upperRight = ClampToBounds(rur);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// The whole image: corners in bitmap pixels, y down, so the upper corners have y 0.
        /// </summary>
        public Crop(int width, int height)
            : this(0, 0, width, height)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop(int x, int y, int width, int height)
        {
            // The bounds become the far edges while the lower bound stays 0: Crop(10, 20, 100, 50)
            // gives maxX 110, maxY 70, upper-left (10, 20) and lower-right (110, 70). The corners
            // are stored without clamping, and bendable stays false.
            maxX = x + width;
            maxY = y + height;
            upperLeft = new BasicPoint(x, y);
            upperRight = new BasicPoint(x + width, y);
            lowerLeft = new BasicPoint(x, y + height);
            lowerRight = new BasicPoint(x + width, y + height);
        }
        #endregion
        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMax(int width, int height)
        {
            // Existing corners are pulled inside the new bounds, so shrinking can flatten them
            // onto an edge: with maxX lowered to 50, a right side at 110 moves to 50.
            maxX = width;
            maxY = height;
            lowerLeft = ClampToBounds(lowerLeft);
            upperLeft = ClampToBounds(upperLeft);
            lowerRight = ClampToBounds(lowerRight);
            upperRight = ClampToBounds(upperRight);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Top()
        {
            // The four sides run clockwise on screen, each starting where the previous one ends,
            // so Render can trace them into one closed path.
            return new BasicLine(upperLeft, upperRight);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Right()
        {
            return new BasicLine(upperRight, lowerRight);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Bottom()
        {
            return new BasicLine(lowerRight, lowerLeft);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Left()
        {
            return new BasicLine(lowerLeft, upperLeft);
        }
        /// <summary>
        /// The corner within tolerance of the location, else the side, else NONE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop.GrabHandle HitTest(BasicPoint location, double tolerance)
        {
            // Corners are tried before sides, so near a corner, where two sides are also within
            // tolerance, the corner wins; among corners the order is UL, UR, LR, LL.
            if (upperLeft.DistanceFrom(location) <= tolerance) return GrabHandle.UL;
            if (upperRight.DistanceFrom(location) <= tolerance) return GrabHandle.UR;
            if (lowerRight.DistanceFrom(location) <= tolerance) return GrabHandle.LR;
            if (lowerLeft.DistanceFrom(location) <= tolerance) return GrabHandle.LL;
            if (((BasicLine)Top()).DistanceTo(location) <= tolerance) return GrabHandle.TOP;
            if (((BasicLine)Right()).DistanceTo(location) <= tolerance) return GrabHandle.RIGHT;
            if (((BasicLine)Bottom()).DistanceTo(location) <= tolerance) return GrabHandle.BOTTOM;
            if (((BasicLine)Left()).DistanceTo(location) <= tolerance) return GrabHandle.LEFT;
            return GrabHandle.NONE;
        }

        /// <summary>
        /// A crop that may not bend is kept a rectangle, spanned by its upper-left and lower-right
        /// corners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StraightenCorners()
        {
            if (bendable)
                return;
            // Each rebuilt corner takes x from one kept corner and y from the other.
            upperRight = new BasicPoint(lowerRight.x, upperLeft.y);
            lowerLeft = new BasicPoint(upperLeft.x, lowerRight.y);
        }

        /// <summary>
        /// Moves the handle to the point: a corner alone (with its neighbours' sides, when the crop
        /// may not bend), or a side's two corners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Drag(GrabHandle handle, BasicPoint to)
        {
            // The target is clamped once, and every case builds its new corners from it.
            BasicPoint p = ClampToBounds(to);
            switch (handle)
            {
                case GrabHandle.UL:
                    upperLeft = p;
                    // Without bending, the corners that share a side with the dragged one follow
                    // it: with UL (10, 10) and LR (100, 80), dragging UL to (20, 5) gives LL (20,
                    // 80) and UR (100, 5), and LR stays put.
                    if (!bendable) { lowerLeft = new BasicPoint(p.x, lowerLeft.y); upperRight = new BasicPoint(upperRight.x, p.y); }
                    break;
                case GrabHandle.UR:
                    upperRight = p;
                    if (!bendable) { lowerRight = new BasicPoint(p.x, lowerRight.y); upperLeft = new BasicPoint(upperLeft.x, p.y); }
                    break;
                case GrabHandle.LR:
                    lowerRight = p;
                    if (!bendable) { upperRight = new BasicPoint(p.x, upperRight.y); lowerLeft = new BasicPoint(lowerLeft.x, p.y); }
                    break;
                case GrabHandle.LL:
                    lowerLeft = p;
                    if (!bendable) { upperLeft = new BasicPoint(p.x, upperLeft.y); lowerRight = new BasicPoint(lowerRight.x, p.y); }
                    break;
                // A side drag moves both of its corners along one axis, so the side becomes level
                // (or upright for left and right) whether or not the crop may bend.
                case GrabHandle.TOP:
                    upperLeft = new BasicPoint(upperLeft.x, p.y);
                    upperRight = new BasicPoint(upperRight.x, p.y);
                    break;
                case GrabHandle.RIGHT:
                    upperRight = new BasicPoint(p.x, upperRight.y);
                    lowerRight = new BasicPoint(p.x, lowerRight.y);
                    break;
                case GrabHandle.BOTTOM:
                    lowerLeft = new BasicPoint(lowerLeft.x, p.y);
                    lowerRight = new BasicPoint(lowerRight.x, p.y);
                    break;
                case GrabHandle.LEFT:
                    upperLeft = new BasicPoint(p.x, upperLeft.y);
                    lowerLeft = new BasicPoint(p.x, lowerLeft.y);
                    break;
            }
        }

        /// <summary>
        /// Moves the handle by the mouse's way from one point to the other; with no handle the whole
        /// crop moves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Drag(GrabHandle handle, BasicPoint from, BasicPoint to)
        {
            // Each handle goes to its own position plus the pointer's move, so the offset between
            // pointer and handle is kept and the handle does not jump under the pointer.
            BasicVector delta = to - from;
            switch (handle)
            {
                case GrabHandle.NONE:
                    // Each corner is clamped on its own, so at an edge the crop shrinks instead of
                    // stopping: with maxX 100, corners at x 80 and 95 moved by 10 end at 90 and
                    // 100.
                    upperLeft = ClampToBounds(upperLeft + delta);
                    upperRight = ClampToBounds(upperRight + delta);
                    lowerRight = ClampToBounds(lowerRight + delta);
                    lowerLeft = ClampToBounds(lowerLeft + delta);
                    break;
                case GrabHandle.UL: Drag(handle, upperLeft + delta); break;
                case GrabHandle.UR: Drag(handle, upperRight + delta); break;
                case GrabHandle.LR: Drag(handle, lowerRight + delta); break;
                case GrabHandle.LL: Drag(handle, lowerLeft + delta); break;
                // For a side, only one coordinate of the passed point is read (y for TOP and
                // BOTTOM, x for LEFT and RIGHT), so any corner on that side serves.
                case GrabHandle.TOP: Drag(handle, upperLeft + delta); break;
                case GrabHandle.RIGHT: Drag(handle, lowerRight + delta); break;
                case GrabHandle.BOTTOM: Drag(handle, lowerRight + delta); break;
                case GrabHandle.LEFT: Drag(handle, upperLeft + delta); break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(Graphics g, float handleSize, bool whiteness)
        {
            // An empty rectangle makes the other overload shade the whole 0..maxX by 0..maxY area.
            Render(g, handleSize, RectangleF.Empty, whiteness);
        }

        /// <summary>
        /// Shades what lies outside the crop (white or black, by whiteness), outlines it and draws
        /// its handles; an empty clip bounds means the whole image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(Graphics g, float handleSize, RectangleF optionalClipBounds, bool whiteness)
        {
            GraphicsPath path = new GraphicsPath();
            AddEdgeToPath(ref path, Top(), ref g, whiteness);
            AddEdgeToPath(ref path, Right(), ref g, whiteness);
            AddEdgeToPath(ref path, Bottom(), ref g, whiteness);
            AddEdgeToPath(ref path, Left(), ref g, whiteness);
            // Closing the figure joins the end of the left side back to the upper-left corner.
            path.CloseFigure();
            RectangleF bounds = optionalClipBounds.IsEmpty ? new RectangleF(0, 0, maxX, maxY) : optionalClipBounds;
            using (Region outside = new Region(bounds))
            using (Brush shade = new SolidBrush(Color.FromArgb(128, whiteness ? Color.White : Color.Black)))
            using (Pen outline = new Pen(whiteness ? Color.Black : Color.White, 1))
            {
                // The shaded area is the bounds minus the crop, at alpha 128 of 255 (about half
                // opacity); the outline uses the opposite colour so it shows against the shade.
                outside.Exclude(path);
                g.FillRegion(shade, outside);
                g.DrawPath(outline, path);
            }
            // Handles are drawn last so they sit over the shade and the outline.
            foreach (BasicPoint corner in new[] { upperLeft, upperRight, lowerRight, lowerLeft })
                DrawHandle(g, new PointF((float)corner.x, (float)corner.y), handleSize);
            path.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddEdgeToPath(ref GraphicsPath path, IBasicGeometry edge, ref Graphics g, bool whiteness)
        {
            // Adds one line from the edge's start to its end; since each side begins where the
            // previous one ended, the path stays connected.
            path.AddLine((float)edge.StartPoint.x, (float)edge.StartPoint.y, (float)edge.EndPoint.x, (float)edge.EndPoint.y);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawHandle(Graphics g, PointF location, float handleSize)
        {
            // A square centred on the corner: size 8 at (50, 50) spans (46, 46) to (54, 54).
            RectangleF handle = new RectangleF(location.X - handleSize / 2, location.Y - handleSize / 2, handleSize, handleSize);
            g.FillRectangle(solidFillBrush, handle);
            g.DrawRectangle(Pens.Black, handle.X, handle.Y, handle.Width, handle.Height);
        }
        #endregion
        #region Load save support
        /// <summary>
        /// Reads a crop as BinarySerializeOut writes it: the four corners (lower-left, upper-left,
        /// lower-right, upper-right), whether it may bend and its bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITestCaptureSupport CreateFrom(BinaryReader reader)
        {
            // The receiver's own state is not used; a new crop is built, and the seven-argument
            // constructor clamps the corners it reads to the bounds it reads.
            BasicPoint[] corners = new BasicPoint[4];
            for (int i = 0; i < 4; i++)
                corners[i] = new BasicPoint(reader.ReadDouble(), reader.ReadDouble());
            bool rbendable = reader.ReadBoolean();
            int rmaxX = reader.ReadInt32(), rmaxY = reader.ReadInt32();
            return new Crop(corners[0], corners[1], corners[2], corners[3], rbendable, rmaxX, rmaxY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BinarySerializeOut(BinaryWriter writer)
        {
            // Order and types must match CreateFrom exactly: x then y of each corner, then the
            // flag and the two bounds.
            foreach (BasicPoint corner in new[] { lowerLeft, upperLeft, lowerRight, upperRight })
            {
                writer.Write(corner.x);
                writer.Write(corner.y);
            }
            writer.Write(bendable);
            writer.Write(maxX);
            writer.Write(maxY);
        }

        /// <summary>
        /// The binary form as base-64 text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BinarySerializeOut()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The writer is disposed before ToArray, so all its output has reached the stream;
                // ToArray still works on the closed MemoryStream.
                using (BinaryWriter writer = new BinaryWriter(stream))
                    BinarySerializeOut(writer);
                return System.Convert.ToBase64String(stream.ToArray());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Crop BinarySerializeFrom(string sourceFilename)
        {
            // The file must hold the raw binary form, not the base-64 text; if the file is
            // missing, File.OpenRead throws.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(sourceFilename)))
                return (Crop)new Crop().CreateFrom(reader);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        {
            // The invariant culture keeps a point as the decimal mark whatever the locale, so 12.5
            // prints as 12.5, not 12,5.
            System.Func<BasicPoint, string> point = p => "new BasicPoint(" + p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
            // The arguments follow the seven-argument constructor's order, e.g. new Crop(new
            // BasicPoint(0, 70), new BasicPoint(0, 0), …, false, 110, 70).
            return "new Crop(" + point(lowerLeft) + ", " + point(upperLeft) + ", " + point(lowerRight) + ", " + point(upperRight) + ", " + (bendable ? "true" : "false") + ", " + maxX + ", " + maxY + ")";
        }
        #endregion
    }
}
