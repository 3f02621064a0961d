using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenveNex
{
	/// <summary>
	/// Drop-down list paired with its own caption label; the caption and list are built in
	/// InitializeComponent.
	/// </summary>
	public class LabelComboBox : UserControl
	{
		private Color comboBoxBackColor;
		private List<object> items;
		private IContainer components;
		private Label label;
		private ComboBox comboBox;

		/// <summary>
		/// Raised for listeners of this control rather than the inner ComboBox event, so callers
		/// never touch the child control directly.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		public Color ComboBoxBackColor
		{
			get
			{
				return default(Color);
			}
			set
			{
			}
		}

		public string AccessibleDescription
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public LabelComboBox()
		{
			InitializeComponent();
		}

		void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Single place that raises SelectedIndexChanged, so forwarding from the inner list goes
		/// through one path.
		/// </summary>
		void OnSelectedIndexChanged()
		{
		}

		public int SelectedIndex
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public object SelectedItem
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public List<object> Items
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		void AddItem(object item)
		{
		}

		void ClearItems()
		{
		}

		protected override void Dispose(bool disposing)
		{
		}

		void InitializeComponent()
		{
		}
	}
}
