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
        /// Back to no offset: the position at zero millimetres, the rotations at zero degrees.
        /// </summary>
        public void Reset()
        {
            X = new Measurement(new GarviZo.Unit.Millimeter(0));
            Y = new Measurement(new GarviZo.Unit.Millimeter(0));
            Z = new Measurement(new GarviZo.Unit.Millimeter(0));
            RX = new Measurement(new GarviZo.Unit.Degree(0));
            RY = new Measurement(new GarviZo.Unit.Degree(0));
            RZ = new Measurement(new GarviZo.Unit.Degree(0));
        }

        /// <summary>
        /// A saved transform is listed by its name.
        /// </summary>
        public override string ToString()
        {
            return TransformName;
        }
    }
}
