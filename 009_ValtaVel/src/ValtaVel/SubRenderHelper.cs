using System.Collections.Generic;

namespace ValtaVel
{
    /// <summary>
    /// State a SubRenderUnifiedBuffer keeps: its renderer, offset and count, or the chain it
    /// was made of and that chain's contiguous batches.
    /// </summary>
    internal sealed class SubRenderHelper
    {
        public SubRenderRenderHandler Renderer;
        public uint Offset;
        public uint Count;
        public List<ISubRender> Chain;
        public List<SubRenderUnifiedBuffer> Batches;
    }
}
