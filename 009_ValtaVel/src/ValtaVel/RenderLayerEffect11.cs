/*
 * Holds a Direct3D 11 effect through SharpDX and gives it the same disposal and
 * implicit-conversion shape as the Direct3D 9 layer effect. GetEffect reads an effect's source
 * text from a resource embedded in this class's assembly. Dispose releases the effect and clears
 * the field, so a second call finds null and does nothing.
 */
using System;
using System.Runtime.CompilerServices;

using SharpDX;
using SharpDX.Direct3D11;

namespace ValtaVel
{
    /// <summary>
    /// Abstraction for a fluent effect based render target manager
    /// </summary>
    public class RenderLayerEffect11 : IDisposable
    {
        #region Fields
        protected Effect effect;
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
        /// Resource names are matched exactly and include the prefix the build gives embedded
        /// files, normally the default namespace and folder path joined by dots.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string GetEffect(string effectResourceName)
        {
            // The text of the resource in this library; null where there is none.
            using (System.IO.Stream stream = typeof(RenderLayerEffect11).Assembly.GetManifestResourceStream(effectResourceName))
            {
                // GetManifestResourceStream returns null for a name not in the manifest; this
                // method passes that null on instead of throwing.
                if (stream == null)
                    return null;
                // Disposing the reader also closes the stream; the outer using then disposes it a
                // second time, which Stream allows.
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderLayerEffect11(Device device, string source)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Effect(RenderLayerEffect11 rle)
        {
            // A null layer converts to a null Effect instead of throwing.
            return rle?.effect;
        }
    }
}
