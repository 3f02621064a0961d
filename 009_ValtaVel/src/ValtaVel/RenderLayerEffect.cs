using System;
using System.Runtime.CompilerServices;
using SlimDX;
using SlimDX.Direct3D9;

namespace ValtaVel
{
    /// <summary>
    /// Abstraction for a fluent effect based render target manager
    /// </summary>
    public class RenderLayerEffect : IDisposable
    {
        #region Fields
        /// <summary>
        /// The Direct3D 9 effect that is owned by this wrapper.
        /// </summary>
        protected SlimDX.Direct3D9.Effect effect;
        #endregion

        #region CTOR
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {

        }
        #endregion

        #region Parameter Handling
        // Assign a parameter
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetParameter(string parameter, object value)
        {
        }

        // This funciton sets the parameters and passes them to the graphics card
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ApplyParameters()
        {
        }
        #endregion

        #region IDisposable Members
        #endregion



        /// <summary>
        /// source is effect text that is compiled for device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderLayerEffect(Device device, string source)
        {
        }

        /// <summary>
        /// Lets a wrapper be passed wherever an Effect is expected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Effect(RenderLayerEffect rle)
        {
            return null;
        }
    }
}
