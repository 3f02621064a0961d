namespace ValtaVel
{
    /// <summary>
    /// Called by ISubRender.Render to do the last object-specific steps before the draw call
    /// (set the texture and other render attributes the sub-render needs).
    /// </summary>
    public delegate void SubRenderRenderHandler(ISubRender subRender);
}
