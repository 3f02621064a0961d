using GarviZo.Unit;

namespace GarteLio
{
	/// <summary>
	/// Parameters for auto-generation of the cut-to-size target.
	/// </summary>
	public class AutoReservedAreaParameters
	{
		private Millimeter minLength;

		private Millimeter minWidth;

		private Millimeter slabMargin;

		private SawParameters saw;

		public Millimeter MinLength {
			get
			{
				return minLength;
			}
			set
			{
				minLength = value;
			}
		}

		public Millimeter MinWidth { get {
				return minWidth;
			} set {
				minWidth = value;
			} }

		public bool Rectangular { get; set; }

		public bool MarkSaw { get; set; }

		/// <summary>
		/// How wide the spacing between the corners of the slab and the target area will be.
		/// </summary>
		public Millimeter SlabMargin { get {
				return slabMargin;
			} set {
				slabMargin = value;
			} }

		public SawParameters SawParameter
		{
			get
			{
				return saw;
			}
			set
			{
				saw = value;
			}
		}

		/// <summary>
		/// Values are stored as given, with no range or null checks.
		/// </summary>
		public AutoReservedAreaParameters(Millimeter minLength, Millimeter minWidth, bool rectangular, Millimeter marginSlab, bool markSaw, SawParameters saw)
		{
			this.minLength = minLength;
			this.minWidth = minWidth;
			Rectangular = rectangular;
			MarkSaw = markSaw;
			slabMargin = marginSlab;
			this.saw = saw;
		}
	}
}
