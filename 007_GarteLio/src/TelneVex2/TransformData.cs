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
