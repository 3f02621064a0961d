namespace ValtaVel
{
    /// <summary>
    /// A world transform and the texture transform drawn with it, as D3D11View lists them for the
    /// GPU.
    /// </summary>
    public struct WorldAndTextureTransform
    {
    }
}
