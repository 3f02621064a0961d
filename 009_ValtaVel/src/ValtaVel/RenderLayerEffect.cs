/*
 * Owns one Direct3D 9 effect, compiled from source text at construction, and routes typed values
 * to it by parameter name. SetParameter chooses the SlimDX setter from the runtime type of the
 * boxed value. ApplyParameters commits the pending values so the next draw under the effect sees
 * them. The implicit conversion lets a layer effect be passed wherever an Effect is expected.
 */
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
        protected SlimDX.Direct3D9.Effect effect;
        #endregion

        #region CTOR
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
            effect?.Dispose();
            effect = null;
        }
        #endregion

        #region Parameter Handling
        // Assign a parameter
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetParameter(string parameter, object value)
        {
            if (effect == null)
                return;
            // A type not listed, such as System.Drawing.Color or double, matches no case and
            // causes no call and no error. A double such as 1.0 sent to a float parameter is
            // therefore silently dropped.
            switch (value)
            {
                case float f: effect.SetValue(parameter, f); break;
                case int i: effect.SetValue(parameter, i); break;
                case bool b: effect.SetValue(parameter, b); break;
                case Vector2 v2: effect.SetValue(parameter, v2); break;
                case Vector4 v4: effect.SetValue(parameter, v4); break;
                case Color4 c: effect.SetValue(parameter, c); break;
                case Matrix m: effect.SetValue(parameter, m); break;
                case Texture t: effect.SetTexture(parameter, t); break;
            }
        }

        // This funciton sets the parameters and passes them to the graphics card
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ApplyParameters()
        {
            // After Dispose the field is null, and this call does nothing.
            effect?.CommitChanges();
        }
        #endregion

        #region IDisposable Members
        #endregion



        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderLayerEffect(Device device, string source)
        {
            // A compile failure throws from here, so no layer effect exists without an effect.
            effect = ShaderUtilities.CompileShader(device, source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Effect(RenderLayerEffect rle)
        {
            // A null layer converts to a null Effect instead of throwing.
            return rle?.effect;
        }
    }
}
