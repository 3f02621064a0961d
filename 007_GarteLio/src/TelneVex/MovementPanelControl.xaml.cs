using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using GarviZo;
using Telerik.Windows.Controls;
using Keys = System.Windows.Forms.Keys;

namespace TelneVex
{
	public partial class MovementPanelControl
	{
		#region Properties

		/// <summary>
		/// Host form; stays null until the owner assigns it, and handlers return early while it is
		/// null.
		/// </summary>
		public TelneVexForm Form { get; set; }

		/// <summary>
		/// Null when the data context is absent or of another type, so every use must check for
		/// null.
		/// </summary>
		private MovementPanelViewModel View => DataContext as MovementPanelViewModel;

		#endregion

		#region Hotkeys

		public void ProcessHotkeys(Keys code)
		{
		}

		#endregion

		#region Construction
		public MovementPanelControl()
		{
			InitializeComponent();
		}
		#endregion

		#region Event Handlers

		private void OnGlobalPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (Form == null) return;
		}

		private void OnPanelMouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void OnPanelMouseLeave(object sender, MouseEventArgs e)
        {
        }
		private void OnJointSelectionChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{

		}
		#endregion
	}
}
