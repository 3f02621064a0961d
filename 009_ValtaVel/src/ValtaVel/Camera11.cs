/*
 * Holds a left-handed camera as a position, a target point and an up vector, and builds SharpDX
 * view and projection matrices from them. The projection is orthographic or perspective depending
 * on two flags, and perspective uses either field of view with aspect ratio or width with height.
 * GetWorldCoordinate and GetScreenCoordinate map between screen and world through view times
 * projection over the viewport. The orbit, zoom and tile methods only rewrite the position and
 * target fields, and each matrix call rebuilds from the fields current at that moment.
 */
using System;
using SharpDX;
using PelleVio;
using TelbeRo;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Forms.VisualStyles;
using BasicVector = GarviZo.BasicVector;

namespace ValtaVel
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class Camera11
    {
        float x;
        float y;
        float z;
        float targetX;
        float targetY;
        float targetZ;

        Vector3 upVector = Vector3.Up;

        /// <summary>
        /// Vertical field of view in radians, π/3 (60 degrees), used only when the camera is
        /// perspective and useFieldOfView is set.
        /// </summary>
        float fieldOfView = (float)( Math.PI / 3.0 );
        /// <summary>
        /// Width over height; recomputed whenever FieldOfView is set.
        /// </summary>
        float aspectRatio;

        float nearPlane;
        float farPlane;

        bool active;
        bool orthogonal;
        bool allowOverRotate = false;
        bool forceTopView = false;

        /// <summary>
        /// Read through Distance; Zoom uses it in its exponent but never updates it from the real
        /// camera-to-target length.
        /// </summary>
        float distanceX;

        /// <summary>
        /// Extent of the view volume, used by the orthographic projection and by the width/height
        /// perspective projection.
        /// </summary>
        float width;
        float height;

        bool useFieldOfView;

        SharpDX.Viewport viewport;

        float pixelSize;

        private string DebuggerDisplay
        {
            get
            {
                return  "\t"
                    + "X:" + Settings.StringFormatMetric(X, false) + "\t"
                    + "Y:" + Settings.StringFormatMetric(Y, false) + "\t"
                    + "Z:" + Settings.StringFormatMetric(Z, false) + "\t"
                    + "TX:" + Settings.StringFormatMetric(TargetX, false) + "\t"
                    + "TY:" + Settings.StringFormatMetric(TargetY, false) + "\t"
                    + "TZ:" + Settings.StringFormatMetric(TargetZ, false) + "\t"
                    + "Distance:" + Settings.StringFormatMetric(Distance, false) + "\t"
                    + "PixelSize:" + Settings.StringFormatMetric(GetPixelSize(), false) + "\t";
            }
        }

        public bool AllowOverRotate
        {
            
            get { return allowOverRotate; }
            set { allowOverRotate = value; }
        }

        public bool ForceTopView
        {
            [DebuggerStepThrough]
            get { return forceTopView; }
            set { forceTopView = value; }
        }
        public SharpDX.Viewport Viewport
        {
            get { return viewport; }
            set { viewport = value; }
        }

        public bool MouseInViewport(int x, int y)
        {
            if (viewport != null)
                return viewport.Bounds.Contains(x, y);

            return false;
        }

        public float Distance
        {
            get { return distanceX; }
            set { distanceX = value; }
        }

        public Camera11()
        {
        }

        public float GetPixelSize()
        {
            return pixelSize;
        }

        /// <summary>
        /// Left-handed look-at matrix from the current position towards the target; GetTile inverts
        /// it to map view-space points back to world space.
        /// </summary>
        private Matrix GetLookAtMatrix()
        {
            return Matrix.LookAtLH(
                        new Vector3( this.x, this.y, this.z ),
                        new Vector3( targetX, targetY, targetZ ),
                        upVector );
        }

        /// <summary>
        /// z is a depth between the viewport's MinDepth and MaxDepth, and the viewport is taken to
        /// start at pixel 0,0 whatever its own X and Y. Returns the zero vector when the viewport
        /// compares equal to null.
        /// </summary>
        public Vector3 GetWorldCoordinate(float x, float y, float z)
        {
            if (viewport != null)
                return SharpDX.Vector3.Unproject(new SharpDX.Vector3(x, y, z), 0, 0, viewport.Width, viewport.Height, viewport.MinDepth, viewport.MaxDepth, (GetViewMatrix() * GetProjectionMatrix()));

            return SharpDX.Vector3.Zero;
        }

        /// <summary>
        /// Uses the same view-times-projection product as GetWorldCoordinate, so the two map in
        /// opposite directions for the same camera state.
        /// </summary>
        public BasicVector GetScreenCoordinate(float x, float y, float z)
        {
            SharpDX.Vector3 result = SharpDX.Vector3.Project(new SharpDX.Vector3(x, y, z), 0, 0, viewport.Width, viewport.Height, viewport.MinDepth, viewport.MaxDepth, (GetViewMatrix() * GetProjectionMatrix()));
            
            return new BasicVector(result.X, result.Y, result.Z);
        }

        public SharpDX.Matrix GetViewMatrix()
        {
            return Matrix.LookAtLH(
                        new Vector3( this.x, this.y, this.z ),
                        new Vector3( targetX, targetY, targetZ ),
                        upVector );
        }

        /// <summary>
        /// Returns a memberwise copy aimed at one tile of a splits-by-splits grid; only the copy's
        /// fields are written, so this camera stays as it was. The tile index over splits is a
        /// view-space point, moved to world space by the inverse look-at matrix and scaled by
        /// 2/splits in X and Y to become the copy's target, and the copy's position shifts by that
        /// target over splits. For splits 2 and tile (1, 0) the view-space point is (0.5, 0, 0).
        /// </summary>
        public Camera11 GetTile( int x, int y, int splits )
        {
            Camera11 temp = (Camera11)MemberwiseClone();
            Vector3 tileTarget = new Vector3();
            tileTarget.X = x / (float)splits;
            tileTarget.Y = y / (float)splits;
            tileTarget.Z = 0.0f;

            Matrix view = temp.GetLookAtMatrix();
            view.Invert();
            tileTarget = Vector3.TransformCoordinate( tileTarget, view );

            tileTarget.X = tileTarget.X * (1.0f / splits) * 2;
            tileTarget.Y = tileTarget.Y * (1.0f / splits) * 2;

            temp.targetX = tileTarget.X;
            temp.targetY = tileTarget.Y;
            temp.targetZ = tileTarget.Z;

            temp.x += temp.targetX * ( 1.0f / splits );
            temp.y += temp.targetY * ( 1.0f / splits );

            temp.pixelSize *= splits;

            return temp;
        }

        /// <summary>
        /// Orthographic when Orthogonal is set; otherwise perspective from field of view and aspect
        /// ratio when UseFieldOfView is set, or from the width and height of the view volume at the
        /// near plane.
        /// </summary>
        public SharpDX.Matrix GetProjectionMatrix()
        {
            if ( orthogonal )
            {
                return Matrix.OrthoLH(width, height, nearPlane, farPlane);
            }
            else
            {
                if (useFieldOfView)
                    return Matrix.PerspectiveFovLH(this.fieldOfView, this.aspectRatio, this.nearPlane, this.farPlane);
                else
                    return Matrix.PerspectiveLH(width, height, this.nearPlane, this.farPlane);
            }
        }

        /// <summary>
        /// Example: 180 gives π and 60 gives π/3, the default field of view.
        /// </summary>
        public static float DegreeToRadian( float degree )
        {
            return (float)(degree / 180 * Math.PI);
        }

        public void SetFieldOfViewFromDegree( float degree )
        {
            this.fieldOfView = DegreeToRadian( degree );
        }
        public void SetFieldOfViewFromDegree( int degree )
        {
            this.fieldOfView = DegreeToRadian( degree );
        }
        public void SetTargetPosition( float x, float y, float z )
        {
            this.targetX = x;
            this.targetY = y;
            this.targetZ = z;
        }
        public void SetCameraPosition( float x, float y, float z )
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public void MoveTarget( float x, float y, float z )
        {
            this.targetX += x;
            this.targetY += y;
            this.targetZ += z;
        }
        public void MoveCamera( float x, float y, float z )
        {
            this.x += x;
            this.y += y;
            this.z += z;
        }
        public void MoveCameraAndTarget( float x, float y, float z )
        {
            this.x += x;
            this.y += y;
            this.z += z;
            this.targetX += x;
            this.targetY += y;
            this.targetZ += z;
        }
        /// <summary>
        /// Places the camera on a horizontal circle around the target at the target's height; angle
        /// 0 with distance 10 gives target + (10, 0, 0), angle π/2 gives target + (0, 0, 10).
        /// </summary>
        public void SetCameraAtAngleFromTarget( float angle, float distance )
        {
            this.x = (float)( Math.Cos( angle ) * distance ) + this.targetX;
            this.y = this.targetY;
            this.z = (float)( Math.Sin( angle ) * distance ) + this.targetZ;
        }

        /// <summary>
        /// Reads the current yaw (atan2 of Z over X) and pitch (atan2 of Y over the horizontal
        /// length) of the camera-from-target vector, adds the deltas and keeps the present
        /// distance. A camera at target + (0, 0, 5) has yaw π/2 and pitch 0.
        /// </summary>
        public void SetCameraAtAngleFromTargetDelta(float hAngleDelta, float vAngleDelta)
        {
            var p = Position;
            SharpDX.Vector3 targetDirection = p - Target;
            float distance = targetDirection.Length();
            hAngleDelta += (float)(Math.Atan2(targetDirection.Z, targetDirection.X));
            vAngleDelta += (float)(Math.Atan2(targetDirection.Y, Math.Sqrt((targetDirection.X * targetDirection.X) + (targetDirection.Z * targetDirection.Z))));
            SetCameraAtAngleFromTarget(hAngleDelta, vAngleDelta, distance);
        }



        /// <summary>
        /// Offsets are cos(horizontal)·d, sin(vertical)·d and sin(horizontal)·d, and the horizontal
        /// terms do not shrink with the vertical angle: horizontal 0, vertical π/2 and distance 10
        /// give offset (10, 10, 0), about 14.1 from the target.
        /// </summary>
        public void SetCameraAtAngleFromTarget(float horizontal, float vertical, float distance)
        {
            this.x = (float)(Math.Cos(horizontal) * distance) + this.targetX;
            this.y = (float)(Math.Sin(vertical) * distance) + this.targetY;
            this.z = (float)(Math.Sin(horizontal) * distance) + this.targetZ;
        }
        public void SetCameraUpAxis( Vector3 upAxis )
        {
            upVector = upAxis;
        }
        private void SetAngles(float a , float b)
        {
           
        }

        /// <summary>
        /// Steps the up vector through a fixed cycle and normalizes it, never touching Z. Without
        /// AllowOverRotate a downward vector becomes X 1, Y 0. Otherwise a horizontal one becomes
        /// (angle, 1), one with X exactly ±1 gets angle added to X, and any other becomes (1, 0).
        /// From the default (0, 1, 0) one call gives (1, 0, 0), and a second with angle 0.5 gives
        /// (0.5, 1, 0), normalized to about (0.447, 0.894, 0).
        /// </summary>
        public void SetUpVectorAngle(float angle)
        {
          

            if (!allowOverRotate && upVector.Y < 0.0f)
            {
                upVector.Y = 0.0f;
                upVector.X = 1.0f;
            }
            else
            {
                if (upVector.Y == 0.0f)
                {
                    upVector.Y = 1.0f;
                    upVector.X = angle;
                }
                else if (Math.Abs(upVector.X) == 1.0f)
                {
                    upVector.X += angle;
                }
                else
                {
                    upVector.Y = 0.0f;
                    upVector.X = 1.0f;
                }
            }

            upVector.Normalize();
            
        }

        public float X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        public float Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
        public float Z
        {
            get { return this.z; }
            set { this.z = value; }
        }

        public float TargetX
        {
            get { return this.targetX; }
            set { this.targetX = value; }
        }
        public float TargetY
        {
            get { return this.targetY; }
            set { this.targetY = value; }
        }
        public float TargetZ
        {
            get { return this.targetZ; }
            set { this.targetZ = value; }
        }

        /// <summary>
        /// Built from or written to the three separate fields; changing a returned vector does not
        /// move the camera.
        /// </summary>
        public Vector3 Position
        {
            get { return new Vector3( x, y, z ); }
            set { this.x = value.X; this.y = value.Y; this.z = value.Z; }
        }
        public Vector3 Target
        {
            get { return new Vector3( targetX, targetY, targetZ ); }
            set
            {
                targetX = value.X; targetY = value.Y; targetZ = value.Z;
            }
        }
        public Vector3 UpVector
        {
            get { return upVector; }
            set { upVector = value; }
        }

        /// <summary>
        /// Also recomputes aspectRatio from Width and Height, so those need values first; a zero
        /// Height gives an infinite or NaN ratio, since float division does not throw.
        /// </summary>
        public float FieldOfView
        {
            get { return fieldOfView; }
            set
            {
                fieldOfView = value;
                aspectRatio = Width / Height;
            }
        }
        public float AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; }
        }
        public float NearPlane
        {
            get { return nearPlane; }
            set { nearPlane = value; }
        }
        public float FarPlane
        {
            get { return farPlane; }
            set { farPlane = value; }
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public bool Orthogonal
        {
            get { return orthogonal; }
            set { orthogonal = value; }
        }
        public bool UseFieldOfView
        {
            get { return useFieldOfView; }
            set { useFieldOfView = value; }
        }

     
        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Scales the camera's offset from the target by scale raised to 200 / Distance: scale 0.9
        /// at Distance 200 turns offset (0, 0, -100) into (0, 0, -90), at Distance 400 into about
        /// -94.9. When camera and target coincide the position is scaled about the world origin
        /// instead. Target and Distance stay unchanged.
        /// </summary>
        public void Zoom(float scale)
        {
            Vector3 newPos = targetX != x || targetY != y || targetZ != z ? 
                new Vector3((float)(Math.Pow(scale, 200 / Distance) * (x - targetX) + targetX),
                            (float)(Math.Pow(scale, 200 / Distance) * (y - targetY) + targetY),
                            (float)(Math.Pow(scale, 200 / Distance) * (z - targetZ) + targetZ))
                            :
                new Vector3((float)(Math.Pow(scale, 200 / Distance) * (Position.X)),
                            (float)(Math.Pow(scale, 200 / Distance) * (Position.Y)),
                            (float)(Math.Pow(scale, 200 / Distance) * (Position.Z)));

            this.x = newPos.X;
            this.y = newPos.Y;
            this.z = newPos.Z;
        }

        /// <summary>
        /// Projects the camera position to the screen, scales the screen vector from the cursor to
        /// it by 1 − 1/scale, and unprojects the cursor plus that vector at the projected depth.
        /// Scale 2 gives the point halfway between cursor and projected camera; scale 1 gives the
        /// cursor itself.
        /// </summary>
        public void ZoomOnScreenPoint(float scale, float x, float y)
        {
            BasicVector worldCoord = GetScreenCoordinate( this.x, this.y, this.z );

            BasicVector temp = GetScreenCoordinate( this.x, this.y, this.z ) - new BasicVector( x, y, 0 );
            temp = temp * (1 - 1 / scale);

            Vector3 newCoord = GetWorldCoordinate(
                x + (float)temp.X, y + (float)temp.Y, (float)worldCoord.Z );

            // Adds the gap between the projected vector and its own unprojection before the result
            // becomes the new position.
            newCoord += new Vector3((float)worldCoord.X, (float)worldCoord.Y, (float)worldCoord.Z) - GetWorldCoordinate( (float)worldCoord.X, (float)worldCoord.Y, (float)worldCoord.Z );

            SetCameraPosition(newCoord.X, newCoord.Y, newCoord.Z);
        }
    }
}
