namespace FenreLor
{
    /// <summary>
    /// Anything the view draws and the user can pick; pick tools name it as the widest constraint.
    /// </summary>
    public interface IDisplayable
    {
    }
}
