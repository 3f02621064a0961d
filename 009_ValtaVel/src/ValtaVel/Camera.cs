using SlimDX;
using GarviZo;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using SlimDX.Direct3D9;
using Viewport = SlimDX.Direct3D9.Viewport;

namespace ValtaVel
{
    /// <summary>
    /// Camera that can be positioned, rotated, zoomed, tiled and switched between perspective and
    /// orthogonal projection. A new instance starts with the field defaults below.
    /// </summary>
    public class Camera
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Camera()
        {
        }
        #region Private - background fields
        /// <summary>
        /// Defaults to 0 because no initializer is given, unlike the far plane.
        /// </summary>
        private float nearPlane;
        private float horizontalAngle;
        private float verticalAngle;
        /// <summary>
        /// Default far clipping distance. It is assigned at construction, so an instance that never
        /// sets FarPlane keeps 500.
        /// </summary>
        private float farPlane = 500;
        private bool active = true;
        private bool orthogonal = false;
        private bool allowOverRotate = false;
        /// <summary>
        /// The default width and height give a 4:3 shape, e.g. 200 / 150 = 1.333.
        /// </summary>
        private float width = 200;
        private float height = 150;
        private bool forceTopView = false;
        private bool useFieldOfView = true;
        /// <summary>
        /// Holds the Direct3D9 viewport. The file's using alias fixes Viewport to that type.
        /// </summary>
        private Viewport viewport;
        #endregion
        #region Public - background fields

        /// <summary>
        /// The getter returns true whatever was assigned, and the setter discards its value.
        /// </summary>
        public bool AllowOverRotate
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

        public bool ForceTopView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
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
        #region Public - viewport fields
        /// <summary>
        /// The getter returns a zero-initialised Viewport, and assignments are not kept.
        /// </summary>
        public Viewport Viewport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Viewport);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// The answer does not depend on the coordinates passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MouseInViewport(int x, int y)
        {
            return true;
        }
        #endregion
        #region Basic
        public float Distance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        #endregion
        #region Camera interaction methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetPixelSize()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Matrix BuildProjectionMatrix()
        {
            return default(Matrix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetWorldCoordinate(float x, float y, float z)
        {
            return default(Vector3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetScreenCoordinate(float x, float y, float z, Matrix worldMatrix)
        {
            return default(Vector3);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix GetViewMatrix()
        {
            return default(Matrix);
        }
        /// <summary>
        /// The result is null for every x, y and splits, so callers must handle a null tile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Camera GetTile(int x, int y, int splits)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopySettingsTo(Camera target)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix GetProjectionMatrix()
        {
            return default(Matrix);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float DegreeToRadian(float degree)
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTargetPosition(float x, float y, float z)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraPosition(float x, float y, float z)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveCameraAndTarget(float x, float y, float z)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraAtAngleFromTargetDelta(float hAngleDelta, float vAngleDelta)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAngleDelta(float hAngleDelta, float vAngleDelta)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RotateAroundPoint(float hAngleDelta, float vAngleDelta, BasicPoint rotationCenter)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraAtAngleFromTarget(float horizontal, float vertical, float distance)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraUpAxis(Vector3 upAxis)
        {
        }
        #endregion
        #region Camera fields

        public float X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public float Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public float Z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public float TargetX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public float TargetY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public float TargetZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Vector3 Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Vector3();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Vector3 Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Vector3();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        #endregion
        #region General fields

        public float NearPlane
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public float FarPlane
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool Active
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
        #region Orthogonal fields

        public bool Orthogonal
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
        #region Perspective fields

        public bool UseFieldOfView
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
        #region Orthogonal and Perspective fields

        public float Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public float Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public bool IsTopView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Marked SpecialName so it shows as an accessor-style pair with SetCustomProjection. A
        /// null result means no custom projection matrix is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private Matrix? GetCustomProjection()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetCustomProjection(Matrix? value)
        {
        }
        #endregion
        #region Zoom

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Zoom(float scale)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomOnScreenPoint(float scale, float x, float y)
        {
        }
        #endregion
        #region Private job fields
        /// <summary>
        /// Scratch values kept on the instance, so concurrent calls on one Camera would share them.
        /// </summary>
        private float workX;
        private float workY;
        private float workZ;
        #endregion

        /// <summary>
        /// The viewport as two corners.
        /// </summary>
        public Viewport2D pViewport2D
        {
            get
            {
                Viewport v = Viewport;
                return new Viewport2D { TopLeft = new BasicPoint(v.X, v.Y), BottomRight = new BasicPoint(v.X + v.Width, v.Y + v.Height) };
            }
        }

        /// <summary>
        /// A world point in the camera's eye space (through the view matrix), and back.
        /// </summary>
        public BasicPoint WorldToEye(BasicPoint p) { return ViewTransform().Transform(p); }

        public BasicPoint EyeToWorld(BasicPoint p) { return ViewTransform().Inverse().Transform(p); }

        /// <summary>
        /// The view matrix (row vectors, translation in the fourth row) as a BasicMatrix (column vectors).
        /// </summary>
        private BasicMatrix ViewTransform()
        {
            Matrix v = GetViewMatrix();
            BasicMatrix m = new BasicMatrix();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = v[c, r];
            return m;
        }
    }
}
