namespace TelneVex2
{
    /// <summary>
    /// Raised when a saved transform is applied; the flag tells whether it is 3D.
    /// </summary>
    public delegate void TransformHandler(object sender, TransformData transform, bool is3D);
}
