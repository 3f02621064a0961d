namespace TelneVex2
{
    using GarviZo;
    using Prism.Mvvm;

    /// <summary>
    /// One named set of position and rotation offsets, shown as a selectable saved transform.
    /// </summary>
    public class TransformData : BindableBase
    {
        private string transformName;

        public string TransformName
        {
            get { return transformName; }
            set { SetProperty(ref transformName, value); }
        }

        /// <summary>
        /// Unlike TransformName, the six offset values are auto-properties that raise no change
        /// notification, so bindings do not see later edits.
        /// </summary>
        public Measurement X { get; set; }

        public Measurement Y { get; set; }

        public Measurement Z { get; set; }

        /// <summary>
        /// RX, RY and RZ hold the rotations. X, Y and Z hold the position.
        /// </summary>
        public Measurement RX { get; set; }

        public Measurement RY { get; set; }

        public Measurement RZ { get; set; }

        /// <summary>
        /// Whether the offset is applied automatically in the 2D layout and in the 3D preview.
        /// </summary>
        public bool Auto2D { get; set; }

        public bool Auto3D { get; set; }

        public TransformData()
        {
        }

        /// <summary>
        /// A copy: name, offsets and flags.
        /// </summary>
        public TransformData(TransformData from)
        {
            TransformName = from.TransformName;
            X = from.X;
            Y = from.Y;
            Z = from.Z;
            RX = from.RX;
            RY = from.RY;
            RZ = from.RZ;
            Auto2D = from.Auto2D;
            Auto3D = from.Auto3D;
        }

        /// <summary>
        /// Back to no offset: the position at zero millimetres and the rotations at zero degrees.
        /// </summary>
        public void Reset()
        {
            X = new Measurement(0, UnitSelection.Millimeter);
            Y = new Measurement(0, UnitSelection.Millimeter);
            Z = new Measurement(0, UnitSelection.Millimeter);
            RX = new Measurement(0, UnitSelection.Angle);
            RY = new Measurement(0, UnitSelection.Angle);
            RZ = new Measurement(0, UnitSelection.Angle);
        }

        /// <summary>
        /// Listed by its name.
        /// </summary>
        public override string ToString()
        {
            return TransformName;
        }
    }
}
