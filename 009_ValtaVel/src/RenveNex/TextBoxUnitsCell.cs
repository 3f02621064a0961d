/*
 * A DataGridView text cell whose value is a Measurement. It holds a measurement type, display
 * units, internal units and a config name. When editing starts, it copies these into a
 * TextBoxUnitsEditingControl. It shows each value converted to its display units.
 * SetUnitsConfigName can replace the display units with an entry from
 * UnitsMixin.ForcedUnitsConfig, so call it after DisplayUnits is set if the configured units
 * should win.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GarviZo;
using GarviZo.Unit;

namespace RenveNex
{
    public class TextBoxUnitsCell : DataGridViewTextBoxCell
    {
        private Measurement.MeasurementType _MeasurementType;

        private UnitSelection _DisplayUnits;

        private UnitSelection _InternalUnits;

        private string _ConfigName;

        private bool _reset = true;

        public TextBoxUnitsCell()
        {
        }

        public Measurement.MeasurementType MeasurementType
        {
            get
            {
                return _MeasurementType;
            }
            set
            {
                _MeasurementType = value;
            }
        }

        public UnitSelection DisplayUnits
        {
            get
            {
                return _DisplayUnits;
            }
            set
            {
                _DisplayUnits = value;
            }
        }

        public UnitSelection InternalUnits
        {
            get
            {
                return _InternalUnits;
            }
            set
            {
                _InternalUnits = value;
            }
        }

        public string ConfigName
        {
            get
            {
                return _ConfigName;
            }
            set
            {
                _ConfigName = value;
            }
        }

        /// <summary>
        /// Takes the display units forced for that name, when there are any.
        /// </summary>
        public void SetUnitsConfigName(string name)
        {
            _ConfigName = name;
            // A null name, or one with no entry in the config, is still stored as _ConfigName, but
            // _DisplayUnits keeps its earlier value.
            if (name != null && UnitsMixin.ForcedUnitsConfig.ContainsKey(name))
                _DisplayUnits = UnitsMixin.ForcedUnitsConfig[name];
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid creates this editor from EditType and may reuse it for other cells of the
            // same type, so every setting is copied again each time editing begins.
            TextBoxUnitsEditingControl editor = (TextBoxUnitsEditingControl)DataGridView.EditingControl;
            // Without a config name, the editor keeps whatever Name it had before.
            if (_ConfigName != null)
                editor.Name = _ConfigName;
            editor.MeasurementType = _MeasurementType;
            editor.InternalUnits = _InternalUnits;
            editor.DisplayUnits = _DisplayUnits;
            // If the cell holds null or a value that is not a Measurement, the editor starts from
            // DefaultNewRowValue: zero, in the internal units and the cell's measurement type.
            editor.Value = (GetValue(rowIndex) as Measurement) ?? (Measurement)DefaultNewRowValue;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            Measurement measurement = value as Measurement;
            // Conversion runs on a new Measurement built from the value, not on the stored value
            // itself. A null or non-Measurement value shows as an empty string.
            return measurement == null ? string.Empty : new Measurement(measurement).ConvertTo(_DisplayUnits).DisplayString;
        }

        public override Type EditType
        {
            get
            {
                return typeof(TextBoxUnitsEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(Measurement);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                // A new row starts at 0 in _InternalUnits, with this cell's measurement type.
                return new Measurement(0, _InternalUnits, _MeasurementType);
            }
        }
    }
}
