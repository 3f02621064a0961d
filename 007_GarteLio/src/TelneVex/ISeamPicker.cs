namespace TelneVex
{
    /// <summary>
    /// What the seam panel asks of the pick handler that shows it: the seam type to draw and the
    /// deletion of the picked seam.
    /// </summary>
    public interface ISeamPicker
    {
        SeamProperties.SeamType SeamType { set; }

        void Delete();
    }
}
