/*
 * The editor a DataGridView hosts for a TextBoxUnitsCell, built on TextBoxUnits. The grid reads
 * the edit back through EditingControlFormattedValue, which first parses the current text into
 * Value through unitsSupport. Every text change sets the changed flag and marks the grid's current
 * cell dirty, so the grid knows to commit the edit. The grid sets the row index and its own
 * reference through the interface properties.
 */
using System;
using System.Windows.Forms;
using RenveNex;
using GarviZo;
using GarviZo.Unit;

namespace RenveNex
{
    class TextBoxUnitsEditingControl : TextBoxUnits, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;

        private bool valueChanged;

        private int rowIndex;

        public TextBoxUnitsEditingControl()
        {
        }

        /// <summary>
        /// The typed value with its units, so the cell parses it back in the units the user chose.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                // Parsing runs before Value is read, so text typed since the last parse is
                // included. A null Value gives an empty string.
                unitsSupport.UpdateValueFromText();
                return Value == null ? string.Empty : Value.AsMeasuredString();
            }
            set
            {
                // A value that is not a string sets Text to null before the text is parsed.
                Text = value as string;
                unitsSupport.UpdateValueFromText();
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning true for every key keeps arrows and other navigation keys in the text box
            // instead of letting the grid move the current cell.
            return true;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // When selectAll is false, the caret goes to the end of the text.
            if (selectAll)
                SelectAll();
            else
                SelectionStart = Text.Length;
        }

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
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return base.Cursor;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            valueChanged = true;
            // Until the grid has assigned itself, a text change only sets the flag.
            dataGridView?.NotifyCurrentCellDirty(true);
            base.OnTextChanged(e);
        }
    }
}
