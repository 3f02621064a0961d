/*
 * Models a Direct3D 9 camera through SlimDX. An eye position, a look-at target and an up vector
 * give a left-handed view matrix. The projection is orthographic, perspective by field of view, or
 * perspective by a near-plane width and height, unless a custom projection overrides all three.
 * The viewport and these two matrices map points between screen and world, which the
 * zoom-about-cursor code relies on. The eye can be placed directly, by spherical angles around the
 * target, by turning about any point, or by scaling its offset from the target or a cursor point.
 * The view matrix is built from position, target and up alone; the stored angles do not feed it.
 */
using SlimDX;
using GarviZo;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using SlimDX.Direct3D9;
using Viewport = SlimDX.Direct3D9.Viewport;

namespace ValtaVel
{
    public class Camera
    {
        /// <summary>
        /// Everything comes from the field initializers, so a new camera has eye and target both at
        /// the origin and a Distance of 0 until one of them moves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Camera()
        {
        }
        #region Private - background fields
        /// <summary>
        /// Has no initializer, so it is 0 until NearPlane is set; GetPixelSize divides by it in the
        /// width-and-height perspective mode.
        /// </summary>
        private float nearPlane;
        /// <summary>
        /// Azimuth in radians, measured in the XZ plane from +X toward +Z (Atan2 of Z over X).
        /// </summary>
        private float horizontalAngle;
        /// <summary>
        /// Elevation in radians above the XZ plane; ApplyAngleDelta keeps it just inside plus or
        /// minus pi/2 unless over-rotation is allowed.
        /// </summary>
        private float verticalAngle;
        private float farPlane = 500;
        private bool active = true;
        private bool orthogonal = false;
        private bool allowOverRotate = false;
        /// <summary>
        /// Width and height are the visible extent in orthographic mode and the near-plane size in
        /// width-and-height perspective; in field-of-view mode only their ratio is used, as the
        /// aspect.
        /// </summary>
        private float width = 200;
        private float height = 150;
        private bool forceTopView = false;
        private bool useFieldOfView = true;
        /// <summary>
        /// Stays at its default, with zero size, until assigned; GetPixelSize checks for that zero
        /// size.
        /// </summary>
        private Viewport viewport;
        private float x;
        private float y;
        private float z;
        private float targetX;
        private float targetY;
        private float targetZ;
        private Vector3 upVector = new Vector3(0, 1, 0);
        /// <summary>
        /// Vertical field of view of pi/4, that is 45 degrees.
        /// </summary>
        private float fieldOfView = (float)(System.Math.PI / 4);
        /// <summary>
        /// When set, GetProjectionMatrix returns it instead of building one; in this class only
        /// GetTile assigns it.
        /// </summary>
        private Matrix? customProjection;
        #endregion
        #region Public - background fields

        /// <summary>
        /// Lifts the clamp that ApplyAngleDelta puts on the vertical angle.
        /// </summary>
        public bool AllowOverRotate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return allowOverRotate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                allowOverRotate = value;
            }
        }

        /// <summary>
        /// Makes IsTopView true whatever the eye and target are.
        /// </summary>
        public bool ForceTopView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return forceTopView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                forceTopView = value;
            }
        }
        #endregion
        #region Public - viewport fields
        public Viewport Viewport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewport;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                viewport = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MouseInViewport(int x, int y)
        {
            // Half-open on both axes: with X 10 and Width 100, x from 10 to 109 is inside and 110
            // is not.
            return x >= viewport.X && x < viewport.X + viewport.Width && y >= viewport.Y && y < viewport.Y + viewport.Height;
        }
        #endregion
        #region Basic
        public float Distance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Position - Target).Length();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Keeps the direction from the target and moves only the eye along it: eye (0, 0,
                // 10), target at origin and value 5 give eye (0, 0, 5).
                Vector3 direction = Vector3.Normalize(Position - Target);
                Position = Target + direction * value;
            }
        }
        #endregion
        #region Camera interaction methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetPixelSize()
        {
            // An unset viewport has zero size, so this returns 0 instead of dividing by it.
            if (viewport.Width == 0 || viewport.Height == 0)
                return 0;
            if (orthogonal)
                return width / viewport.Width;
            if (useFieldOfView)
                return (float)(2 * Distance * System.Math.Tan(fieldOfView / 2)) / viewport.Height;
            // By similar triangles, the near-plane width grows by Distance over nearPlane at the
            // target's depth and is then spread across the viewport's pixel width.
            return width * Distance / nearPlane / viewport.Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Matrix BuildProjectionMatrix()
        {
            // Orthographic takes precedence over the field-of-view flag, and width-and-height
            // perspective is the fallback; GetPixelSize chooses in the same order.
            if (orthogonal)
                return Matrix.OrthoLH(width, height, nearPlane, farPlane);
            if (useFieldOfView)
                return Matrix.PerspectiveFovLH(fieldOfView, width / height, nearPlane, farPlane);
            return Matrix.PerspectiveLH(width, height, nearPlane, farPlane);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetWorldCoordinate(float x, float y, float z)
        {
            // z is a depth in the viewport's MinZ to MaxZ range; no world matrix is applied, so
            // the result is in world space.
            return Vector3.Unproject(new Vector3(x, y, z), viewport.X, viewport.Y, viewport.Width, viewport.Height, viewport.MinZ, viewport.MaxZ, GetViewMatrix() * GetProjectionMatrix());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetScreenCoordinate(float x, float y, float z, Matrix worldMatrix)
        {
            // The returned Z is the point's screen depth, which ZoomOnScreenPoint feeds back into
            // GetWorldCoordinate.
            return Vector3.Project(new Vector3(x, y, z), viewport.X, viewport.Y, viewport.Width, viewport.Height, viewport.MinZ, viewport.MaxZ, worldMatrix * GetViewMatrix() * GetProjectionMatrix());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix GetViewMatrix()
        {
            return Matrix.LookAtLH(Position, Target, upVector);
        }
        /// <summary>
        /// A copy of this camera that shows only tile (x, y) of a splits-by-splits grid over the view
        /// (x from the left, y from the top), stretched over the whole viewport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Camera GetTile(int x, int y, int splits)
        {
            // The tile starts as a full copy, so it shares this camera's viewport, eye and target
            // and differs only in its projection.
            Camera tile = new Camera();
            CopySettingsTo(tile);
            // Tile centre in normalized device coordinates, x from -1 at the left and y from 1 at
            // the top: with splits 2, tile (0, 0) has centre (-0.5, 0.5).
            float centerX = -1 + (2 * x + 1) / (float)splits;
            float centerY = 1 - (2 * y + 1) / (float)splits;
            // Applied after this camera's projection, which already includes any custom one,
            // scaling by splits and shifting by -centre·splits stretches the tile over -1 to 1: x
            // from -1 to 0 becomes -2 to 0 and then -1 to 1. The shift is multiplied by clip w, so
            // it acts after the perspective divide.
            tile.SetCustomProjection(GetProjectionMatrix() * Matrix.Scaling(splits, splits, 1) * Matrix.Translation(-centerX * splits, -centerY * splits, 0));
            return tile;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopySettingsTo(Camera target)
        {
            target.nearPlane = nearPlane;
            target.farPlane = farPlane;
            target.horizontalAngle = horizontalAngle;
            target.verticalAngle = verticalAngle;
            target.active = active;
            target.orthogonal = orthogonal;
            target.allowOverRotate = allowOverRotate;
            target.width = width;
            target.height = height;
            target.forceTopView = forceTopView;
            target.useFieldOfView = useFieldOfView;
            target.viewport = viewport;
            target.Position = Position;
            target.Target = Target;
            target.upVector = upVector;
            target.fieldOfView = fieldOfView;
            target.customProjection = customProjection;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix GetProjectionMatrix()
        {
            return GetCustomProjection() ?? BuildProjectionMatrix();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float DegreeToRadian(float degree)
        {
            // 90 degrees gives pi/2, about 1.5708.
            return (float)(degree / 180 * System.Math.PI);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTargetPosition(float x, float y, float z)
        {
            // Moves only the target, so the view direction and distance change; the stored angles
            // are not updated.
            targetX = x;
            targetY = y;
            targetZ = z;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraPosition(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveCameraAndTarget(float x, float y, float z)
        {
            // Shifts eye and target by the same delta, so direction and distance stay as they
            // were.
            this.x += x;
            this.y += y;
            this.z += z;
            targetX += x;
            targetY += y;
            targetZ += z;
        }
        /// <summary>
        /// Adds the deltas to the camera's horizontal and vertical angles around the target, keeping
        /// its distance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraAtAngleFromTargetDelta(float hAngleDelta, float vAngleDelta)
        {
            // The angles are read back from the current offset rather than from the fields, so
            // moves made through Position, Target or RotateAroundPoint are taken into account.
            Vector3 direction = Position - Target;
            horizontalAngle = (float)System.Math.Atan2(direction.Z, direction.X);
            verticalAngle = (float)System.Math.Atan2(direction.Y, System.Math.Sqrt(direction.X * direction.X + direction.Z * direction.Z));
            // With eye (10, 0, 0) and target at origin, both angles start at 0; a horizontal delta
            // of pi/2 puts the eye at about (0, 0, 10).
            ApplyAngleDelta(hAngleDelta, vAngleDelta);
            SetCameraAtAngleFromTarget(horizontalAngle, verticalAngle, direction.Length());
        }
        /// <summary>
        /// The vertical angle stops short of straight up or down unless over-rotation is allowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAngleDelta(float hAngleDelta, float vAngleDelta)
        {
            horizontalAngle += hAngleDelta;
            verticalAngle += vAngleDelta;
            // Just under pi/2, so cos of the vertical angle stays above zero and the eye never
            // sits exactly on the vertical line through the target, where a look-at with the
            // default +Y up has no defined sideways axis.
            float limit = (float)(System.Math.PI / 2) - 0.001f;
            // The horizontal angle is not wrapped and may grow past 2·pi, which the trigonometry
            // in SetCameraAtAngleFromTarget absorbs.
            if (!allowOverRotate)
                verticalAngle = System.Math.Max(-limit, System.Math.Min(limit, verticalAngle));
        }
        /// <summary>
        /// Turns camera and target about the point: horizontally about the up axis, vertically about
        /// the camera's right axis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RotateAroundPoint(float hAngleDelta, float vAngleDelta, BasicPoint rotationCenter)
        {
            Vector3 center = new Vector3((float)rotationCenter.X, (float)rotationCenter.Y, (float)rotationCenter.Z);
            Vector3 up = Vector3.Normalize(upVector);
            // Up crossed with the viewing direction gives the screen's right in these left-handed
            // coordinates: up (0, 1, 0) and view (0, 0, 1) give (1, 0, 0). It is taken once,
            // before anything moves, and used for both eye and target.
            Vector3 right = Vector3.Normalize(Vector3.Cross(up, Target - Position));
            // Each point turns about the centre, first horizontally and then vertically, so its
            // distance from the centre is kept.
            Position = center + Rotate(Rotate(Position - center, up, hAngleDelta), right, vAngleDelta);
            Target = center + Rotate(Rotate(Target - center, up, hAngleDelta), right, vAngleDelta);
            // The up vector turns only with the vertical step, because turning it about itself
            // would leave it unchanged; unlike the angle methods, nothing clamps the tilt here.
            upVector = Rotate(upVector, right, vAngleDelta);
        }

        /// <summary>
        /// Turns v by angle (radians) about the unit axis (Rodrigues' formula).
        /// </summary>
        private static Vector3 Rotate(Vector3 v, Vector3 axis, float angle)
        {
            // The axis must be unit length; every call in this class passes a normalized axis.
            float cos = (float)System.Math.Cos(angle), sin = (float)System.Math.Sin(angle);
            return v * cos + Vector3.Cross(axis, v) * sin + axis * (Vector3.Dot(axis, v) * (1 - cos));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraAtAngleFromTarget(float horizontal, float vertical, float distance)
        {
            horizontalAngle = horizontal;
            verticalAngle = vertical;
            // Spherical to Cartesian about the target: horizontal pi/2, vertical 0, distance 5 and
            // target (1, 2, 3) give an eye near (1, 2, 8). No clamp applies on this path.
            x = (float)(System.Math.Cos(vertical) * System.Math.Cos(horizontal) * distance) + targetX;
            y = (float)(System.Math.Sin(vertical) * distance) + targetY;
            z = (float)(System.Math.Cos(vertical) * System.Math.Sin(horizontal) * distance) + targetZ;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCameraUpAxis(Vector3 upAxis)
        {
            // Stored as given; RotateAroundPoint normalizes a copy where it needs a unit axis.
            upVector = upAxis;
        }
        #endregion
        #region Camera fields

        public float X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return x;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.x = value;
            }
        }

        public float Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return y;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.y = value;
            }
        }

        public float Z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return z;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.z = value;
            }
        }

        public float TargetX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return targetX;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                targetX = value;
            }
        }

        public float TargetY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return targetY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                targetY = value;
            }
        }
        public float TargetZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return targetZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                targetZ = value;
            }
        }

        public Vector3 Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Position and Target are assembled from, and written back to, the separate
                // component fields, so X, Y, Z and TargetX, TargetY, TargetZ stay in step with
                // them.
                return new Vector3(x, y, z);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                x = value.X;
                y = value.Y;
                z = value.Z;
            }
        }

        public Vector3 Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Vector3(targetX, targetY, targetZ);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                targetX = value.X;
                targetY = value.Y;
                targetZ = value.Z;
            }
        }
        #endregion
        #region General fields

        public float NearPlane
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nearPlane;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nearPlane = value;
            }
        }

        public float FarPlane
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return farPlane;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                farPlane = value;
            }
        }

        public bool Active
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return active;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                active = value;
            }
        }
        #endregion
        #region Orthogonal fields

        public bool Orthogonal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return orthogonal;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                orthogonal = value;
            }
        }
        #endregion
        #region Perspective fields

        public bool UseFieldOfView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return useFieldOfView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                useFieldOfView = value;
            }
        }
        #endregion
        #region Orthogonal and Perspective fields

        public float Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return width;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                width = value;
            }
        }

        public float Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return height;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                height = value;
            }
        }
        public bool IsTopView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Compares X and Y by exact float equality only, so it holds when eye and target
                // differ just in Z.
                return forceTopView || (x == targetX && y == targetY);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private Matrix? GetCustomProjection()
        {
            return customProjection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetCustomProjection(Matrix? value)
        {
            customProjection = value;
        }
        #endregion
        #region Zoom

        /// <summary>
        /// Scales the camera's distance to its target (and an orthogonal view's extent) by scale: below
        /// 1 zooms in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Zoom(float scale)
        {
            // Scales the eye's offset from the target: eye (0, 0, -20), target at origin and scale
            // 0.5 give eye (0, 0, -10).
            Position = Target + (Position - Target) * scale;
            if (orthogonal)
            {
                // Moving the eye does not change an orthographic image, so the extent is scaled as
                // well.
                width *= scale;
                height *= scale;
            }
        }
        /// <summary>
        /// Zooms by scale about the world point under screen point (x, y) at the target's depth, so
        /// that point stays under the cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomOnScreenPoint(float scale, float x, float y)
        {
            // The target's screen depth fixes a plane parallel to the screen through the target,
            // and the cursor is turned back into a world point on that plane.
            Vector3 targetOnScreen = GetScreenCoordinate(targetX, targetY, targetZ, Matrix.Identity);
            Vector3 center = GetWorldCoordinate(x, y, targetOnScreen.Z);
            workX = center.X;
            workY = center.Y;
            workZ = center.Z;
            // Scaling eye and target about the same centre keeps the view direction, and the
            // centre keeps its screen position: centre (2, 0, 0), target at origin and scale 0.5
            // move the target to (1, 0, 0).
            Position = center + (Position - center) * scale;
            Target = center + (Target - center) * scale;
            if (orthogonal)
            {
                width *= scale;
                height *= scale;
            }
        }
        #endregion
        #region Private job fields
        /// <summary>
        /// Hold the centre of the last ZoomOnScreenPoint; written only there.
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
                // BottomRight is one past the last pixel on each axis, matching the half-open test
                // in MouseInViewport.
                return new Viewport2D { TopLeft = new BasicPoint(v.X, v.Y), BottomRight = new BasicPoint(v.X + v.Width, v.Y + v.Height) };
            }
        }

        /// <summary>
        /// A world point in the camera's eye space (through the view matrix), and back.
        /// </summary>
        public BasicPoint WorldToEye(BasicPoint p) { return ViewTransform().Transform(p); }

        /// <summary>
        /// Builds and inverts the view transform again on every call.
        /// </summary>
        public BasicPoint EyeToWorld(BasicPoint p) { return ViewTransform().Inverse().Transform(p); }

        /// <summary>
        /// The view matrix (row vectors, translation in the fourth row) as a BasicMatrix (column vectors).
        /// </summary>
        private BasicMatrix ViewTransform()
        {
            Matrix v = GetViewMatrix();
            BasicMatrix m = new BasicMatrix();
            // A transpose: the view translation in v[3, 0..2] ends up in m[0..2, 3].
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = v[c, r];
            return m;
        }
    }
}
