namespace TelneVex
{
    /// <summary>
    /// The editor form's cut layout: a joint and the view model that shows it.
    /// </summary>
    public class CutLayout
    {
        public CutLayout(Joint joint)
        {
            Joint = joint;
            DataContext = new PreviewJointModel(joint);
        }

        public Joint Joint { get; }

        public object DataContext { get; set; }
    }
}
