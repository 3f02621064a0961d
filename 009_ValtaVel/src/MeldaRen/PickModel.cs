namespace MeldaRen
{
    /// <summary>
    /// The picks of a geometric model.
    /// </summary>
    public class PickModel
    {
    }
}
