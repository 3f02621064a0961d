namespace TelneVex
{
    /// <summary>
    /// What the seam panel asks of the pick handler that shows it: the seam type to draw and the
    /// deletion of the picked seam. The dynamic seam pick handler the panel was written for is left
    /// out of the build (see README).
    /// </summary>
    public interface ISeamPicker
    {
        SeamProperties.SeamType SeamType { set; }

        void Delete();
    }
}
