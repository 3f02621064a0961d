#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Imaging;
using ValtaVel;
using SlimDX.Direct3D9;
using Texture = SlimDX.Direct3D9.Texture;

namespace Locator
{
    /// <summary>
    /// A LargeTexture (009) that can hold its image as several textures, one per area; it uses
    /// its base's tiling, textures and drawing.
    /// </summary>
    public sealed class LargeTexture2 : LargeTexture
    {
        public new TextureHandle PreloadedTexture { get; set; } = null;

        /// <summary>
        /// One texture per area of the image, in area order; entries may be null.
        /// </summary>
        private readonly List<Texture> _textures = new List<Texture>();

        ///<summary>Experimental perfomance: Do not call another overriden function in the constructor!
        ///<para/>Public properties (e.g. ImageWidth) should have valid values here, or in a descendant class.
        ///<para/>Private members may not be initialized.
        ///</summary>
        public LargeTexture2(Device d3ddevice) : base(d3ddevice)
        {
        }

        /// <summary>
        /// A texture of the image, one texel a pixel.
        /// </summary>
        public LargeTexture2(Device d3ddevice, EditableBitmap image) : this(d3ddevice)
        {
            Load(image, 1f);
        }

        void UnLockAll()
        {
            // LargeTexture unlocks each tile's surface as soon as it has copied the tile in:
            // nothing is left locked here.
        }

        /// <summary>
        /// Unlocks every texture once the modification is done.
        /// </summary>
        public override void ModifyTexture(EditableBitmap target)
        {
            base.ModifyTexture(target);

            UnLockAll();

        }
        void BorkedInGetLockedImage()
        {
        }

        protected override void CreateTexture(EditableBitmap target)
        {
            base.CreateTexture(target);
        }

        // Gets the texture which represents an area of the image based on its position.
        // Without using positions, this returns the entire texture.
        public new Texture GetTexture(int index)
        {
            return base.GetTexture(index);
        }

        // Renders an array of textures based on their index.
        // Without using positions, this renders the entire texture.
        public new void Render()
        {
            base.Render();
        }

        #region Object
        public override string ToString()
        {
            return "(LargeTexture2 " + xCount + " x " + yCount + ")";
        }
        #endregion Object

        #region IDisposable
        /// <summary>
        /// Returns early once disposed, so a second call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Disposed)
                return;

            // Textures are managed objects, so they are released only on an explicit dispose, not
            // from a finalizer.
            if (disposing)
            {

                if (!ReferenceEquals(_textures, null))
                {
                    // dispose all textures
                    foreach (Texture texture in _textures)
                    {
                        // Entries in the texture collection may be null and are skipped.
                        if (texture != null)
                        {
                            texture.Dispose();
                        }
                    }
                }
            }

            // The base releases an owned source bitmap and marks the texture disposed.
            base.Dispose(disposing);
        }
        #endregion IDisposable
    }
}
