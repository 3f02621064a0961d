using System;
using System.Windows.Forms;
using RenveNex;
using GarviZo;
using GarviZo.Unit;

namespace RenveNex
{
    /// <summary>
    /// Places a units text box inside a grid cell so values can be entered with units in tables.
    /// </summary>
    class TextBoxUnitsEditingControl : TextBoxUnits, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;

        /// <summary>
        /// Records that the user has edited the text, so the grid knows the cell value must be
        /// committed.
        /// </summary>
        private bool valueChanged;

        private int rowIndex;

        public TextBoxUnitsEditingControl()
        {
        }

        public object EditingControlFormattedValue
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return null;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public int EditingControlRowIndex
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returning true keeps every key in the editor, so arrow and Home/End keys move the caret
        /// rather than changing the current cell.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return true;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        /// <summary>
        /// With true, the grid repositions and resizes the editor after each value change.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return true;
            }
        }
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return null;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
        }
    }
}
