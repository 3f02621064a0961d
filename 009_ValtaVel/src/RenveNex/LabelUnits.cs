using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using GarviZo;

namespace RenveNex
{
	/// <summary>
	/// Label control that remembers its own units.
	/// Properties follow the LengthBoxUnits control.
	/// </summary>
	public class LabelUnits : Label, IUnitsMixinOwnerTemplate
	{
		private UnitsMixin unitsMixin;

		/// <summary>
		/// Label that keeps a measured value with separate internal and display units.
		/// </summary>
		public LabelUnits()
		{
		}

		protected override void Dispose(bool disposing)
		{
		}

		#region IUnitsMixinOwnerTemplate implementation

		/// <summary>
		/// Always true here, so unit choices made for this label are treated as forced by the user.
		/// </summary>
		public bool UserForcedUnits { get { return true; } }

		[Category("Units definition")]
		[Description("Units used for the internal value")]
		public UnitSelection InternalUnits
		{
		    get { return default(UnitSelection); }
		    set { }
		}

		[Category("Units definition")]
		[Description("Dimension/Area/Volume specification. not usually changed at runtime")]
		public Measurement.MeasurementType MeasurementType
		{
		    get { return default(Measurement.MeasurementType); }
		    set { }
		}

		[Category("Units definition")]
		[Description("Format string for the numeric portion of the displayed value")]
		[Localizable(true)]
		public string Format
		{
		    get { return null; }
		    set { }
		}

		[Category("Units definition")]
		[Description("Units used for the displayed value and for interpreting input values that don't specify units")]
		public UnitSelection DisplayUnits
		{
		    get { return default(UnitSelection); }
		    set { }
		}

		/// <summary>
		/// Denominator settings describe the lower half of a ratio measurement, alongside
		/// DisplayUnits and InternalUnits.
		/// </summary>
		public UnitSelection DenominatorDisplayUnits
		{
		    get { return default(UnitSelection); }
		    set { }
		}

		public UnitSelection DenominatorUnits
		{
		    get { return default(UnitSelection); }
		    set { }
		}

		public GarviZo.Measurement.MeasurementType DenominatorMeasurementType
		{
		    get { return default(GarviZo.Measurement.MeasurementType); }
		    set { }
		}

		/// <summary>
		/// The designer lets this be set directly, but Value is the preferred way to change what is
		/// shown.
		/// </summary>
		[Category("Units definition")]
		[Description("This property setter should not normally be used.  Prefer setting Value.")]
		public override string Text
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Hidden from designer serialization, so a value set at design time is not written into
		/// the form's generated code.
		/// </summary>
		[Category("Units definition")]
		[Description("Default value")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Measurement Value
		{
		    get { return null; }
		    set { }
		}

		/// <summary>
		/// Hides the base Name because the name also selects where forced units are stored;
		/// renaming a control moves that storage.
		/// </summary>
		[Category("Units definition")]
		[Description("Normal control name, also used to define storage location for forced units")]
		public new string Name
		{
		    get { return null; }
		    set { }
		}

		/// <summary>
		/// Hidden from designer serialization, so list contents are set only at runtime.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<Measurement> ListItems
		{
		    get { return null; }
		    set { }
		}

        public int SelectedIndex
		{
		    get { return 0; }
			set
			{
			}
		}
		#endregion
	}
}
