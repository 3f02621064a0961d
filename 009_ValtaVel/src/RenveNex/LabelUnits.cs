/*
 * A Windows Forms Label that holds unit settings in a UnitsMixin created with the label as its
 * owner. Every unit property, and Value, reads and writes that mixin. ListItems and SelectedIndex
 * are plain fields kept on the control itself. Text goes straight to the base Label.
 */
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
		/// <summary>
		/// Created in the constructor with this control as owner. Every units property forwards to
		/// it.
		/// </summary>
		private UnitsMixin unitsMixin;
		private List<Measurement> listItems = new List<Measurement>();
		/// <summary>
		/// -1 is the no-selection value, the same convention list controls use.
		/// </summary>
		private int selectedIndex = -1;

		public LabelUnits()
		{
			unitsMixin = new UnitsMixin(this);
			// Initialize is called only after the mixin has been built with this label as its
			// owner.
			unitsMixin.Initialize();
		}

		protected override void Dispose(bool disposing)
		{
			// The mixin is disposed only on explicit disposal, not on the finalizer path where
			// disposing is false.
			if (disposing)
				unitsMixin?.Dispose();
			base.Dispose(disposing);
		}

		#region IUnitsMixinOwnerTemplate implementation

		/// <summary>
		/// Always true: this label reports its units as forced.
		/// </summary>
		public bool UserForcedUnits { get { return true; } }

		[Category("Units definition")]
		[Description("Units used for the internal value")]
		public UnitSelection InternalUnits
		{
		    get { return unitsMixin.InternalUnits; }
		    set { unitsMixin.InternalUnits = value; }
		}

		[Category("Units definition")]
		[Description("Dimension/Area/Volume specification. not usually changed at runtime")]
		public Measurement.MeasurementType MeasurementType
		{
		    get { return unitsMixin.MeasurementType; }
		    set { unitsMixin.MeasurementType = value; }
		}

		[Category("Units definition")]
		[Description("Format string for the numeric portion of the displayed value")]
		[Localizable(true)]
		public string Format
		{
		    get { return unitsMixin.Format; }
		    set { unitsMixin.Format = value; }
		}

		[Category("Units definition")]
		[Description("Units used for the displayed value and for interpreting input values that don't specify units")]
		public UnitSelection DisplayUnits
		{
		    get { return unitsMixin.DisplayUnits; }
		    set { unitsMixin.DisplayUnits = value; }
		}

		public UnitSelection DenominatorDisplayUnits
		{
		    get { return unitsMixin.DenominatorDisplayUnits; }
		    set { unitsMixin.DenominatorDisplayUnits = value; }
		}

		public UnitSelection DenominatorUnits
		{
		    get { return unitsMixin.DenominatorUnits; }
		    set { unitsMixin.DenominatorUnits = value; }
		}

		public GarviZo.Measurement.MeasurementType DenominatorMeasurementType
		{
		    get { return unitsMixin.DenominatorMeasurementType; }
		    set { unitsMixin.DenominatorMeasurementType = value; }
		}

		[Category("Units definition")]
		[Description("This property setter should not normally be used.  Prefer setting Value.")]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		[Category("Units definition")]
		[Description("Default value")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Measurement Value
		{
		    get { return unitsMixin.Value; }
		    set { unitsMixin.Value = value; }
		}

		[Category("Units definition")]
		[Description("Normal control name, also used to define storage location for forced units")]
		public new string Name
		{
		    get { return base.Name; }
		    set { base.Name = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<Measurement> ListItems
		{
		    get { return listItems; }
		    set { listItems = value; }
		}

        /// <summary>
        /// Stored as given, with no check against the ListItems count.
        /// </summary>
        public int SelectedIndex
		{
		    get { return selectedIndex; }
			set
			{
				selectedIndex = value;
			}
		}
		#endregion
	}
}
