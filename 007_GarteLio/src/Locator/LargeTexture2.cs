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
    /// A texture that can hold its image as several textures, one per area.
    /// </summary>
    public sealed class LargeTexture2 : GenericLargeTexture
    {
        public TextureHandle PreloadedTexture { get; set; } = null;

        /// <summary>
        /// One texture per area of the image, in area order; entries may be null.
        /// </summary>
        private readonly List<Texture> _textures = new List<Texture>();

        private readonly Device d3d;

        ///<summary>Experimental perfomance: Do not call another overriden function in the constructor!
        ///<para/>Public properties (e.g. ImageWidth) should have valid values here, or in a descendant class.
        ///<para/>Private members may not be initialized.
        ///</summary>
        public LargeTexture2(Device d3ddevice)
        {
            d3d = d3ddevice;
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
        }

        /// <summary>
        /// Unlocks every texture once the modification is done.
        /// </summary>
        public override void ModifyTexture(EditableBitmap target)
        {

            UnLockAll();

        }
        void BorkedInGetLockedImage()
        {
        }

        /// <summary>
        /// The tile being made (currentTexture) gets its texture in its place of the list.
        /// </summary>
        protected override void CreateTexture(EditableBitmap target)
        {
            while (_textures.Count <= currentTexture)
                _textures.Add(null);
            _textures[currentTexture]?.Dispose();
            _textures[currentTexture] = UploadTile(d3d, textureSize, target);
        }

        // Gets the texture which represents an area of the image based on its position.
        // Without using positions, this returns the entire texture.
        public Texture GetTexture(int index)
        {
            return _textures[index];
        }

        // Renders an array of textures based on their index.
        // Without using positions, this renders the entire texture.
        public void Render()
        {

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
