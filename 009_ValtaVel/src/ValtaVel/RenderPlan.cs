using System.Collections.Generic;

namespace ValtaVel
{
    /// <summary>
    /// What a D3D11 view draws in one pass (its main and its temporary content): the geometry it
    /// renders, in order, under the camera being drawn.
    /// </summary>
    public class RenderPlan
    {
        public List<RenderedGeometry> Geometry { get; } = new List<RenderedGeometry>();
    }
}
