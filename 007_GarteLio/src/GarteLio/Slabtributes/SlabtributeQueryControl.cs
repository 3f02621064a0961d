using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Handler SlabtributeQueryControlManager notifies when a query has changed.
    /// </summary>
    public delegate void OnFilterChangedHandler(object sender, EventArgs e);

    /// <summary>
    /// The editor of one slabtribute query, laid out in SlabtributeQueryControlManager's flow panel:
    /// the slabtribute's name (dragged to move the editor), a check box that shows the slabtribute
    /// when the manager has one, and the value searched for.
    /// </summary>
    public class SlabtributeQueryControl : UserControl
    {
        readonly Label label;
        readonly CheckBox visibleCheck;
        readonly TextBox valueBox;
        bool dragging;

        public SlabtributeQueryControl(SlabtributeDef definition, bool visibilityCheck)
        {
            Definition = definition;
            label = new Label { Name = "label", Text = definition.DisplayName ?? definition.Name, TextAlign = ContentAlignment.MiddleLeft, Dock = DockStyle.Left, Cursor = Cursors.SizeAll };
            visibleCheck = new CheckBox { Name = "visibleCheck", Dock = DockStyle.Left, Width = 20, Checked = true, Visible = visibilityCheck };
            valueBox = new TextBox { Name = "valueBox", Dock = DockStyle.Fill };
            Controls.Add(valueBox);
            Controls.Add(visibleCheck);
            Controls.Add(label);
            Name = definition.Name;
            Height = valueBox.PreferredHeight + 4;
            valueBox.TextChanged += (sender, e) => QueryChanged?.Invoke(this, e);
            visibleCheck.CheckedChanged += (sender, e) => QueryChanged?.Invoke(this, e);
            label.MouseDown += (sender, e) => dragging = e.Button == MouseButtons.Left;
            label.MouseMove += (sender, e) => { if (dragging) DragMoved?.Invoke(this, Cursor.Position); };
            label.MouseUp += (sender, e) => { if (dragging) DragFinished?.Invoke(this, Cursor.Position); dragging = false; };
        }

        public SlabtributeDef Definition { get; }

        /// <summary>
        /// The value typed or the visibility check changed.
        /// </summary>
        public event EventHandler QueryChanged;

        /// <summary>
        /// The name is being dragged (the point is on the screen), and was let go.
        /// </summary>
        public event Action<SlabtributeQueryControl, Point> DragMoved;
        public event Action<SlabtributeQueryControl, Point> DragFinished;

        public int LabelWidth
        {
            get { return label.Width; }
            set { label.Width = value; }
        }

        /// <summary>
        /// The width the name needs.
        /// </summary>
        public int PreferredLabelWidth => TextRenderer.MeasureText(label.Text, label.Font).Width + 6;

        public bool QueryVisible
        {
            get { return visibleCheck.Checked; }
            set { visibleCheck.Checked = value; }
        }

        /// <summary>
        /// The value searched for: a numeric slabtribute is searched for a number, any other for the
        /// text; null when nothing is typed.
        /// </summary>
        public SlabtributeQuery Query
        {
            get
            {
                string text = valueBox.Text.Trim();
                if (text.Length == 0)
                    return null;
                SlabtributeQuery query;
                if (Definition.FieldType == Slabtribute.FieldTypes.Numeric)
                {
                    double number;
                    double.TryParse(text, out number);
                    query = new SlabtributeQuery(Definition.Name, Definition.Custom, new SlabtributeQuery.UnitSelection(null) { Unit = Definition.NumericUnit }, Definition.NumericType, new SlabtributeQuery.NumericRange(number, number));
                    query.Number = text;
                }
                else
                {
                    query = new SlabtributeQuery(Definition.Name, Definition.Custom, text) { Texts = new List<string> { text } };
                }
                return query;
            }
            set
            {
                valueBox.Text = value?.Value ?? string.Empty;
            }
        }

        public void ResetQuery()
        {
            valueBox.Text = string.Empty;
        }
    }
}
