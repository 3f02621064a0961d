namespace ValtaVel
{
    /// <summary>
    /// What D3D11View.SetupCamera sets a camera up from, under the name the view gives it.
    /// </summary>
    internal sealed class xq7jyOvZuxh8JLicdVw6
    {
    }
}
