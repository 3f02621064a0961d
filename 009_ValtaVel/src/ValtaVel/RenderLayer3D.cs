using System;

using SlimDX;
using SlimDX.Direct3D9;
using System.Runtime.CompilerServices;
using ValtaVel.Internal;

namespace ValtaVel
{
    /// <summary>
    /// Represents a frame that renders into a render target.  Has optional side effects that can be applied
    ///  to its rendering
    /// </summary>
    public class RenderLayer3D : IDisposable
    {
        #region Types
        /// <summary>
        /// The effect type sent to the argument of SetEffect
        /// </summary>
        public enum EffectTypes
        {
            /// <summary>
            /// No effect
            /// </summary>
            None,

            /// <summary>
            /// Thickens the current image, useful for making lines that are harder to see pop out
            /// </summary>
            Thicken,

            /// <summary>
            /// Creates a glowing effect out of the image, useful to make specific annotations
            /// </summary>
            Glow,

            /// <summary>
            /// Calculates and renders the current image over its difference to a previous one.  Useful to
            /// examine versions of a layout tracing, for example
            /// </summary>
            Difference
        }
        #endregion

        #region Fields
        // Used to hold the temporary image this frame contains
        private RenderLayer3D nestedLayer3D, previousLayer3D;

        // Used to know which effect to use
        private EffectTypes effectType = EffectTypes.None;

        // The render target, and its image
        private Texture renderTexture;

        /// <summary>
        /// The surface of renderTexture, which this layer draws into.
        /// </summary>
        private Surface renderSurface;

        // Vertex buffer desribing the rectangle on which to apply the above texture
        private VertexBuffer textureVertexBuffer;

        // The difference render target, and its image
        private Texture differenceTexture;
        /// <summary>
        /// The surface of differenceTexture. It holds the image that the Difference effect compares
        /// against.
        /// </summary>
        private Surface differenceSurface;

        // Vertex buffer desribing the rectangle on which to apply the texture
        private VertexBuffer differenceVertexBuffer;

        // The compositeing effect our image will be processed with
        private RenderLayerEffect compositingEffect;
        // The D3DView which owns this rendered layer
        private D3DView owner;
        #endregion

        #region Attributes
        /// <summary>
        /// Effect Type to render this frame with
        /// </summary>
        public EffectTypes EffectType
        {
            // This is the effect that Composite applies when the layer is merged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return effectType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (effectType == value)
                    return;
                effectType = value;
                // The effect of the new kind is made with the layer's resources, on the device.
                compositingEffect?.Dispose();
                compositingEffect = null;
                CreateResources();
            }
        }
        #endregion

        #region CTOR
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            effectType = EffectTypes.None;
            nestedLayer3D = null;
            previousLayer3D = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderLayer3D(D3DView owner)
        {
            this.owner = owner;
            Initialize();
            CreateResources();
        }
        #endregion
        // Link this frame the last and this frame's targe image to the previous and next one
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Link(RenderLayer3D previous, RenderLayer3D next)
        {
            previousLayer3D = previous;
            nestedLayer3D = next;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawTexture(Texture texture, VertexBuffer vertexBuffer)
        {
            if (owner.Device == null || texture == null || vertexBuffer == null)
                return;
            owner.Device.SetTexture(0, texture);
            owner.Device.SetStreamSource(0, vertexBuffer, 0, vertexBuffer.Description.SizeInBytes / 4);
            owner.Device.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        }

        // Performs the filter and difference operations for this frame and its image
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Composite()
        {
            // The layer's image, through its effect; the difference effect also draws the previous
            // layer's image it compares against.
            compositingEffect?.ApplyParameters();
            DrawTexture(renderTexture, textureVertexBuffer);
            if (effectType == EffectTypes.Difference)
                DrawTexture(differenceTexture, differenceVertexBuffer);
        }

        /// <summary>
        /// Writes a screen-aligned rectangle at (x, y) of the given width and height into
        /// vertexBuffer, for use when drawing a texture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FillQuad(VertexBuffer vertexBuffer, int x, int y, int width, int height)
        {
            // The corners in strip order, shifted half a pixel so texels land on pixels; the
            // texture covers the whole rectangle.
            float left = x - 0.5f, top = y - 0.5f, right = x + width - 0.5f, bottom = y + height - 0.5f;
            TransformedTexturedVertex[] corners = new[]
            {
                new TransformedTexturedVertex { Position = new Vector4(left, top, 0, 1), Tu = 0, Tv = 0 },
                new TransformedTexturedVertex { Position = new Vector4(right, top, 0, 1), Tu = 1, Tv = 0 },
                new TransformedTexturedVertex { Position = new Vector4(left, bottom, 0, 1), Tu = 0, Tv = 1 },
                new TransformedTexturedVertex { Position = new Vector4(right, bottom, 0, 1), Tu = 1, Tv = 1 }
            };
            DataStream stream = vertexBuffer.Lock(0, 0, LockFlags.None);
            stream.WriteRange(corners);
            vertexBuffer.Unlock();
        }

        // Clears the image
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // The layer's render target is cleared to transparent; the device then draws into its
            // own target again.
            if (owner.Device == null || renderSurface == null)
                return;
            Surface target = owner.Device.GetRenderTarget(0);
            owner.Device.SetRenderTarget(0, renderSurface);
            owner.Device.Clear(ClearFlags.Target, 0, 1.0f, 0);
            owner.Device.SetRenderTarget(0, target);
        }

        /// <summary>
        /// Call this before a device reset, because render targets must be released before the
        /// device can reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PreResetDevice()
        {
            renderSurface?.Dispose();
            renderSurface = null;
            renderTexture?.Dispose();
            renderTexture = null;
            differenceSurface?.Dispose();
            differenceSurface = null;
            differenceTexture?.Dispose();
            differenceTexture = null;
            textureVertexBuffer?.Dispose();
            textureVertexBuffer = null;
            differenceVertexBuffer?.Dispose();
            differenceVertexBuffer = null;
        }

        /// <summary>
        /// Recreates the resources that were released in PreResetDevice. Call it once the device
        /// reset has succeeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnResetDevice()
        {
            CreateResources();
        }

        // Create tex/vertex_buffers/etc, and the rendertarget
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateResources()
        {
            // A render target of the view's size, and the quad that puts it back on screen; the
            // difference effect has a second pair for the image it compares against.
            if (owner.Device == null)
                return;
            int width = Math.Max(1, owner.ClientSize.Width), height = Math.Max(1, owner.ClientSize.Height);
            if (renderTexture == null)
            {
                renderTexture = new Texture(owner.Device, width, height, 1, Usage.RenderTarget, Format.A8R8G8B8, Pool.Default);
                renderSurface = renderTexture.GetSurfaceLevel(0);
                textureVertexBuffer = new VertexBuffer(owner.Device, 4 * TransformedTexturedVertex.Size, Usage.WriteOnly, TransformedTexturedVertex.Format, Pool.Default);
                FillQuad(textureVertexBuffer, 0, 0, width, height);
            }
            if (effectType == EffectTypes.Difference && differenceTexture == null)
            {
                differenceTexture = new Texture(owner.Device, width, height, 1, Usage.RenderTarget, Format.A8R8G8B8, Pool.Default);
                differenceSurface = differenceTexture.GetSurfaceLevel(0);
                differenceVertexBuffer = new VertexBuffer(owner.Device, 4 * TransformedTexturedVertex.Size, Usage.WriteOnly, TransformedTexturedVertex.Format, Pool.Default);
                FillQuad(differenceVertexBuffer, 0, 0, width, height);
            }
        }

        // Clean up any used D3D resoruces
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            PreResetDevice();
            compositingEffect?.Dispose();
            compositingEffect = null;
        }

        #region Properties
        public RenderLayerEffect CompositeEffect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return compositingEffect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                compositingEffect = value;
            }
        }

        /// <summary>
        /// The render target surface of the nested layer.
        /// </summary>
        public Surface NestSurface
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nestedLayer3D?.renderSurface;
            }
        }

        /// <summary>
        /// The render target surface of the previous layer, which is used for comparison.
        /// </summary>
        public Surface PreviewSurface
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return previousLayer3D?.renderSurface;
            }
        }
        #endregion
    }
}
