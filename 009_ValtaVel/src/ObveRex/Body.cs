namespace ObveRex
{
    /// <summary>
    /// A solid body of the drawing: a template's counter, or a feature attached to one.
    /// </summary>
    public class Body
    {
    }
}
