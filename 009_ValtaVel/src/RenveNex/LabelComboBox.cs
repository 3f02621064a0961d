/*
 * A Windows Forms control that puts a caption label to the left of a drop-down-only combo box.
 * Selection, items and back colour are passed through to the inner combo box. The inner box's
 * SelectedIndexChanged is raised again from this control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenveNex
{
	public class LabelComboBox : UserControl
	{
		private Color comboBoxBackColor;
		/// <summary>
		/// Copy of the combo box entries. AddItem and ClearItems change both lists together, but
		/// edits made straight to the list returned by Items do not reach the combo box.
		/// </summary>
		private List<object> items;
		private IContainer components;
		private Label label;
		private ComboBox comboBox;

		public event EventHandler SelectedIndexChanged;

		public Color ComboBoxBackColor
		{
			get
			{
			    return comboBoxBackColor;
			}
			set
			{
			    comboBoxBackColor = value;
			    comboBox.BackColor = value;
			}
		}

		/// <summary>
		/// The caption text also serves as the combo box's accessible description, and the getter
		/// reads it back from the label.
		/// </summary>
		public string AccessibleDescription
		{
			get
			{
			    return label.Text;
			}
			set
			{
			    label.Text = value;
			    comboBox.AccessibleDescription = value;
			}
		}

		public LabelComboBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Raises the event again so that subscribers get this control as sender, not the inner
		/// ComboBox.
		/// </summary>
		void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnSelectedIndexChanged();
		}

		void OnSelectedIndexChanged()
		{
			SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
		}

		public int SelectedIndex
		{
			get
			{
			    return comboBox.SelectedIndex;
			}
			set
			{
			    comboBox.SelectedIndex = value;
			}
		}

		public object SelectedItem
		{
			get
			{
			    return comboBox.SelectedItem;
			}
			set
			{
			    comboBox.SelectedItem = value;
			}
		}

		public List<object> Items
		{
			get
			{
			    return items;
			}
			set
			{
			    // The list instance stays the same: both lists are cleared, then each element of
			    // value is copied in order.
			    ClearItems();
			    foreach (object item in value)
			    	AddItem(item);
			}
		}

		void AddItem(object item)
		{
			items.Add(item);
			comboBox.Items.Add(item);
		}

		void ClearItems()
		{
			items.Clear();
			comboBox.Items.Clear();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			components = new Container();
			items = new List<object>();
			label = new Label { Name = "label", Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
			comboBox = new ComboBox { Name = "comboBox", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
			comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
			SuspendLayout();
			Controls.Add(comboBox);
			Controls.Add(label);
			Name = "LabelComboBox";
			Size = new Size(200, 23);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
