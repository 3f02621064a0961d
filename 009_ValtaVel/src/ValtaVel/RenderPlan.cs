namespace ValtaVel
{
    /// <summary>
    /// What a D3D11 view draws in one pass (its main and its temporary content). The members that
    /// would fill and run it are hollow in this version, so it holds nothing yet.
    /// </summary>
    public class RenderPlan
    {
    }
}
