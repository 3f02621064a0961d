namespace TelneVex
{
    /// <summary>
    /// The cut layout's view model when it shows the 3D preview: snapped once the joint's snap is
    /// valid.
    /// </summary>
    public class PreviewJointModel : TelneVex2.JointViewModel
    {
        public PreviewJointModel(Joint joint)
            : base(joint)
        {
        }

        public bool IsSnapped => Joint.SnapValid;
    }
}
