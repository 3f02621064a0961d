using System.Collections.Generic;
using Imaging;

namespace ValtaVel
{
    /// <summary>
    /// What several unified-buffer geometries share: the renderers of their lines and triangles
    /// and the textures made from their bitmaps.
    /// </summary>
    public class SharedUnifiedBufferInfo
    {
        public D3DRenderedLineList lineRenderer;

        public D3DRenderedTriangleList triangleRenderer;

        public Dictionary<EditableBitmap, TextureHandle> textures = new Dictionary<EditableBitmap, TextureHandle>();
    }
}
