namespace ValtaVel
{
    /// <summary>
    /// A world transform and the texture transform drawn with it, as D3D11View lists them for the
    /// GPU. Nothing reads or writes its parts yet, so it holds none.
    /// </summary>
    public struct WorldAndTextureTransform
    {
    }
}
