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
    /// <summary>
    /// Four-corner crop frame over an image, with drag handles, drawing and binary save and load
    /// through ITestCaptureSupport.
    /// </summary>
    public class Crop : ITestCaptureSupport
    {
        #region Fields
        private BasicPoint lowerLeft;
        private BasicPoint upperLeft;
        private BasicPoint lowerRight;
        private BasicPoint upperRight;
        /// <summary>
        /// Starts as the shared white system brush. Disposing it through this property would affect
        /// every other user of Brushes.White.
        /// </summary>
        private Brush solidFillBrush = Brushes.White;
        /// <summary>
        /// False by default, since it has no initializer.
        /// </summary>
        private bool bendable;
        /// <summary>
        /// Image bounds used for clamping. Both are 0 until a constructor or SetMax assigns them.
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
                return default(BasicPoint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public BasicPoint UpperLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicPoint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public BasicPoint LowerRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicPoint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public BasicPoint UpperRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicPoint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// Returns a zero-initialised BasicPoint whatever the stored corner is. The same holds for
        /// GetLR, GetUL and GetUR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetLL()
        {
            return default(BasicPoint);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetLR()
        {
            return default(BasicPoint);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetUL()
        {
            return default(BasicPoint);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetUR()
        {
            return default(BasicPoint);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicPoint ClampToBounds(BasicPoint point)
        {
            return default(BasicPoint);
        }
        public Brush SolidFillBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// NONE is listed first, so default(GrabHandle) is NONE. HitTest returns that value, and
        /// the order must stay unchanged for that to hold.
        /// </summary>
        public enum GrabHandle
        {
            NONE,
            UL,
            UR,
            LR,
            LL,
            /// <summary>
            /// The side handles follow the corners in clockwise order from the top.
            /// </summary>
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
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        #endregion
        #region Constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop()
        {
        }

        /// <summary>
        /// Takes the corners in the order lower-left, upper-left, lower-right, upper-right, which
        /// differs from the field order. Callers passing them positionally must follow this order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop(BasicPoint rll, BasicPoint rul, BasicPoint rlr, BasicPoint rur, bool rbendable, int rmaxX, int rmaxY)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop(int width, int height)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop(int x, int y, int width, int height)
        {
        }
        #endregion
        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMax(int width, int height)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Top()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Right()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Bottom()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry Left()
        {
            return null;
        }
        /// <summary>
        /// Always returns NONE, meaning no handle is reported regardless of location or tolerance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Crop.GrabHandle HitTest(BasicPoint location, double tolerance)
        {
            return default(Crop.GrabHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StraightenCorners()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Drag(GrabHandle handle, BasicPoint to)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Drag(GrabHandle handle, BasicPoint from, BasicPoint to)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(Graphics g, float handleSize, bool whiteness)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(Graphics g, float handleSize, RectangleF optionalClipBounds, bool whiteness)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddEdgeToPath(ref GraphicsPath path, IBasicGeometry edge, ref Graphics g, bool whiteness)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawHandle(Graphics g, PointF location, float handleSize)
        {
        }
        #endregion
        #region Load save support
        /// <summary>
        /// Returns null, so callers must check the result before use. The same is true of
        /// BinarySerializeFrom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITestCaptureSupport CreateFrom(BinaryReader reader)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BinarySerializeOut(BinaryWriter writer)
        {
        }

        /// <summary>
        /// This overload returns null rather than a serialized string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BinarySerializeOut()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Crop BinarySerializeFrom(string sourceFilename)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        {
            return null;
        }
        #endregion
    }
}
