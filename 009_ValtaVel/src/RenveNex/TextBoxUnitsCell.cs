using System;
using System.ComponentModel;
using System.Windows.Forms;
using GarviZo;
using GarviZo.Unit;

namespace RenveNex
{
    /// <summary>
    /// Grid cell that stores a measurement and shows it in display units, while the value is held
    /// in internal units.
    /// </summary>
    public class TextBoxUnitsCell : DataGridViewTextBoxCell
    {
        private Measurement.MeasurementType _MeasurementType;

        private UnitSelection _DisplayUnits;

        private UnitSelection _InternalUnits;

        /// <summary>
        /// Named units configuration that this cell's units can be taken from.
        /// </summary>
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

        public void SetUnitsConfigName(string name)
        {
        }

        /// <summary>
        /// The grid calls this before showing the editor, so the editor picks up this cell's units
        /// and value.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        /// <summary>
        /// Turns the stored measurement into the text shown when the cell is not being edited.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return null;
        }

        /// <summary>
        /// The editor type the grid creates when the user starts editing this cell.
        /// </summary>
        public override Type EditType
        {
            get
            {
                return null;
            }
        }

        public override Type ValueType
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Value given to the cell in the grid's new row.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return null;
            }
        }
    }
}
