using System;
using System.Windows.Forms;

namespace RenveNex
{
    /// <summary>
    /// Slider control that the print form declares for its crop margin and stone quantity, and the
    /// image size optimisation control for its quality and maximum size: a track bar whose whole
    /// number value is announced through ValueChanged, and whose mouse-up (the end of a drag) is the
    /// slider's own.
    /// </summary>
    public class Slider : UserControl
    {
        private readonly TrackBar trackBar = new TrackBar { Dock = DockStyle.Fill, Maximum = 100, TickStyle = TickStyle.None };

        public event EventHandler<int> ValueChanged;

        public Slider()
        {
            Controls.Add(trackBar);
            Height = trackBar.PreferredSize.Height;
            trackBar.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, trackBar.Value);
            trackBar.MouseUp += (sender, e) => OnMouseUp(e);
        }

        /// <summary>
        /// The slider's position; a value past the end widens the range to take it (the maximum
        /// size slider counts kilobytes), one below zero stops at zero.
        /// </summary>
        public int Value
        {
            get { return trackBar.Value; }
            set
            {
                if (value > trackBar.Maximum)
                    trackBar.Maximum = value;
                trackBar.Value = Math.Max(trackBar.Minimum, value);
            }
        }
    }
}
