using System;
using System.Runtime.CompilerServices;
using SlimDX;
using GarviZo;
using GarviZo.Unit;
using PririRen;
using FenreLor;
using SlimDX.Direct3D9;

namespace ValtaVel
{
    /// <summary>
    /// Implementation of a pixel shader that samples a pixel and reports
    /// if it is the color that we are looking for.
    /// </summary>
    public class ColorMatchShader : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ColorMatchShader()
        {
        }

        //a reference color to search for
        System.Drawing.Color referenceColor = System.Drawing.Color.Pink;

        //the blend amount when force-points are added
        float blendAmount = 0.2f;

        //private objects that are created to support shader generation
        PixelShader pixelShader;
        /// <summary>
        /// The compiled bytecode is held next to the shader objects that are built from it.
        /// </summary>
        ShaderBytecode pixelShaderBytecode;
        ShaderBytecode vertexShaderBytecode;
        VertexShader vertexShader;

        //a couple of generic public properties
        bool enabled = true;
        /// <summary>
        /// The owner view and its device. Shaders are created on this device.
        /// </summary>
        D3DView owner;
        Device device;


        //set and forget types of fields
        Random _random = new Random((int)DateTime.UtcNow.ToFileTime());
        /// <summary>
        /// These flags and sizes describe the sampling window that is placed around the forced
        /// location.
        /// </summary>
        private bool precacheHit;
        /// <summary>
        /// A forced edge, a forced contour and a forced location can each constrain where the match
        /// is allowed.
        /// </summary>
        PririRen.IBasicGeometry forcedEdge;
        FenreLor.ITransformableGeometricContainer forcedContour;
        GarviZo.Unit.TParameter forcedLocation;
        /// <summary>
        /// The sample diameter in world units. It is converted to texels through mmPerTexel.
        /// </summary>
        GarviZo.Unit.Millimeter sampleSize;
        /// <summary>
        /// While this is set, the sample position is meant to stay where it is.
        /// </summary>
        private bool lockedSample;
        /// <summary>
        /// Used with mmPerTexel to convert a world length into a texel count.
        /// </summary>
        private float texelPerTexture;
        private float mmPerTexel;
        /// <summary>
        /// Sample size in texels, for example 2.0 mm at 0.5 mm per texel gives 4 texels.
        /// </summary>
        private int sampleTexelSize;
        private GarviZo.BasicPoint sampleTextureLocation;
        /// <summary>
        /// Half extents of the sample window in texels, measured from its center.
        /// </summary>
        private int halfX;
        private int halfY;

        //constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColorMatchShader(D3DView view)
        {
            owner = view;
            device = view.Device;
        }



        #region Force points


        /// <summary>
        /// set to enable this shader
        /// </summary>
        public bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// For use in a system where success is determined by a force in application by a BasicLine or BasicPlane
        /// controls how quickly those sort of forces are applied through the image.
        /// </summary>
        public float BlendAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return blendAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                blendAmount = value;
                UpdateForce();
            }
        }

        /// <summary>
        /// Recomputes the force constraints after any force-related property changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateForce()
        {
            // A changed force makes the last sample stale.
            precacheHit = false;
        }

        public PririRen.IBasicGeometry ForcedEdge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return forcedEdge;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                forcedEdge = value;
                UpdateForce();
            }
        }

        /// <summary>
        /// Can be set to a container to verify a pixel constraint
        /// </summary>
        public ITransformableGeometricContainer ForcedContour
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return forcedContour;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                forcedContour = value;
                UpdateForce();
            }
        }
        /// <summary>
        /// Can be set to a location to limit a pixel constraint
        /// </summary>
        public TParameter ForcedLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return forcedLocation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                forcedLocation = value;
                UpdateForce();
            }
        }

        /// <summary>
        /// Sample within this radius from the force-location.
        /// Sample automatically self reduces to avoid leakages.
        /// </summary>
        public Millimeter SampleWorldDiameter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sampleSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // In texels at the texel size set last.
                sampleSize = value;
                if (value != null && mmPerTexel > 0)
                    SampleDiameter = (int)Math.Round(value.value / mmPerTexel);
            }
        }
        /// <summary>
        /// When true, the sample location is kept fixed and is not recomputed.
        /// </summary>
        public bool LockSample
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lockedSample;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lockedSample = value;
            }
        }


        /// <summary>
        /// Amount to scale the World To Image Scale transform to convert world length to the number of pixels
        /// Used to compensate for anti-aliasing
        /// </summary>
        public float UVPerTexel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return texelPerTexture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                texelPerTexture = value;
            }
        }

        /// <summary>
        /// The size or area of the area in which we're looking for pixels expressed in world units
        /// </summary>
        public float TexelSizeMMPerTexel
        {
            // Write-only property. It sets the world size of one texel, which is used for the
            // sample conversions.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mmPerTexel = value;
                SampleWorldDiameter = sampleSize;
            }
        }

        public int SampleDiameter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sampleTexelSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sampleTexelSize = value;
                halfX = halfY = value / 2;
                precacheHit = false;
            }
        }
        /// <summary>
        /// The sample center, given in texture coordinates.
        /// </summary>
        public GarviZo.BasicPoint SampleLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sampleTextureLocation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (lockedSample)
                    return;
                sampleTextureLocation = value;
                precacheHit = false;
            }
        }
        #endregion

        public System.Drawing.Color ReferenceColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return referenceColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                referenceColor = value;
                precacheHit = false;
            }
        }



        /// <summary>
        /// When a world changes from Graphics, this method will be called.
        /// The view will update if anything needs to change from the variety of coordinate systems
        /// given.
        /// </summary>
        /// <param name="matrix"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateWorld(Matrix matrix)
        {
            // The sample was taken under the old world: it is stale.
            precacheHit = false;
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            pixelShader?.Dispose();
            pixelShader = null;
            vertexShader?.Dispose();
            vertexShader = null;
            pixelShaderBytecode?.Dispose();
            pixelShaderBytecode = null;
            vertexShaderBytecode?.Dispose();
            vertexShaderBytecode = null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
