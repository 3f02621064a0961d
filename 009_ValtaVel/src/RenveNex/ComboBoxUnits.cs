/*
 * A WinForms ComboBox whose units settings and Value live in a UnitsMixin, built in the
 * constructor with the control as its owner. Each units property passes through to that mixin. The
 * mixin's ValueChanged is re-raised as this control's ValueChanged, with the control as sender.
 * ListItems and MaxItemCount are only stored and handed back here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using PelleVio;
using GarviZo;

namespace RenveNex
{
    public class ComboBoxUnits : ComboBox, IUnitsMixinOwnerTemplate
    {
        /// <summary>
        /// Holds the value and units state; it is set in the constructor and recreated by the Value
        /// setter if missing.
        /// </summary>
        private UnitsMixin unitsSupport;
        public event EventHandler ValueChanged;
        /// <summary>
        /// Starts at -1; this class only stores and returns it.
        /// </summary>
        private int _maxItemCount = -1;
        private List<Measurement> _listItems;

        public ComboBoxUnits()
        {
            // Set up event handlers
            this.unitsSupport = new UnitsMixin(this);
            // Without this subscription, changes made through the mixin would never reach
            // ValueChanged listeners.
            this.unitsSupport.ValueChanged += this.OnUnitsValueChanged;
        }

        /// <summary>
        /// Disposing clears ValueChanged, dropping all subscribers, and the finally block makes
        /// base disposal run whatever happens above it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          try
          {
            if (disposing)
              this.ValueChanged = null;
          }
          finally
          {
            base.Dispose(disposing);
          }
        }

        #region unit support members

        public bool UserForcedUnits
        {
            // Always true for this control, whatever the units settings.
            get { return true; }
        }

        // this is public for the designer IU; normally other means would set it
        [Description("Units used for the internal value"), Category("Units definition")]
        public UnitSelection InternalUnits
        {
            // Every units property passes through to unitsSupport; reading without it gives
            // Unsupported, Unknown or an empty string, and writing without it does nothing.
            get { return unitsSupport != null ? unitsSupport.InternalUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.InternalUnits = value; }
        }

        [Description("Dimension/Area/Volume specification. not usually changed at runtime"), Category("Units definition")]
        public Measurement.MeasurementType MeasurementType
        {
            get { return unitsSupport != null ? unitsSupport.MeasurementType : Measurement.MeasurementType.Unknown; }
            set { if (unitsSupport != null) unitsSupport.MeasurementType = value; }
        }

        [Description("Format string for the numeric portion of the displayed value"), Category("Units definition"), Localizable(true)]
        public string Format
        {
            get { return unitsSupport != null ? unitsSupport.Format : ""; }
            set { if (unitsSupport != null) unitsSupport.Format = value; }
        }

        [Description("Units used for the displayed value and for interpreting input values that don't specify units"), Category("Units definition")]
        public UnitSelection DisplayUnits
        {
            get { return unitsSupport != null ? unitsSupport.DisplayUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.DisplayUnits = value; }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            get { return unitsSupport != null ? unitsSupport.DenominatorDisplayUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.DenominatorDisplayUnits = value; }
        }

        public UnitSelection DenominatorUnits
        {
            get { return unitsSupport != null ? unitsSupport.DenominatorUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.DenominatorUnits = value; }
        }

        public Measurement.MeasurementType DenominatorMeasurementType
        {
            get { return unitsSupport != null ? unitsSupport.DenominatorMeasurementType : Measurement.MeasurementType.Unknown; }
            set { if (unitsSupport != null) unitsSupport.DenominatorMeasurementType = value; }
        }
        #endregion

        // Default value that the numeric entry might have
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Default value"), Category("Units definition")]
        public Measurement Value
        {
            // Returns a clone rather than the mixin's stored object, and null when there is no
            // mixin or no value.
            get { return unitsSupport != null && unitsSupport.Value != null ? (Measurement)unitsSupport.Value.Clone() : null; }
            set
            {
                // The mixin is recreated if missing (it attaches itself to the control) before the
                // value is assigned.
                if (unitsSupport == null)
                {
                    unitsSupport = new UnitsMixin(this);
                    unitsSupport.ValueChanged += this.OnUnitsValueChanged;
                }
                unitsSupport.Value = value;
            }
        }

        [Description("Normal control name, also used to define storage location for forced units"), Category("Units definition")]
        public new string Name
        {
            // Hides Control.Name. Reading prefers the mixin's Name and falls back to base.Name
            // only when there is no mixin; writing goes to the mixin alone, so base.Name is not
            // changed here.
            get { return unitsSupport != null ? unitsSupport.Name : base.Name; }
            set { if (unitsSupport != null) unitsSupport.Name = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Measurement> ListItems
        {
            get
            {
                return _listItems;
            }
            set
            {
                _listItems = value;
            }
        }

        void OnUnitsValueChanged(object sender, EventArgs args)
        {
            // Copying the delegate to a local before the null check keeps a subscriber removed
            // between the check and the call from causing a null invocation.
            EventHandler userEvent = this.ValueChanged;
            if (userEvent != null)
               userEvent(this, args);
        }

        public int MaxItemCount
        {
            get
            {
                return _maxItemCount;
            }
            set
            {
            _maxItemCount = value;
            }
        }
    }
}
