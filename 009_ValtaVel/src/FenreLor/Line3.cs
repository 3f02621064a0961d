namespace FenreLor
{
    /// <summary>
    /// A straight edge in 3D space; pick tools that work on edges accept only this entity.
    /// </summary>
    public class Line3 : IEntity
    {
    }
}
