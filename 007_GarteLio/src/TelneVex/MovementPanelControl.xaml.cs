/*
 * Code-behind for a panel whose hotkey handler turns key codes into changes on the
 * MovementPanelViewModel found in its DataContext. ProcessHotkeys acts only after Form has been
 * assigned and the DataContext holds that view model type.
 */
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

		public TelneVexForm Form { get; set; }

		/// <summary>
		/// The as-cast yields null for any other DataContext type, and ProcessHotkeys then ignores
		/// the key.
		/// </summary>
		private MovementPanelViewModel View => DataContext as MovementPanelViewModel;

		#endregion

		#region Hotkeys

		/// <summary>
		/// Alt+E switches the slabs between their original and enhanced images; the arrow keys nudge
		/// the first part by the nudge distance.
		/// </summary>
		public void ProcessHotkeys(Keys code)
		{
			MovementPanelViewModel view = View;
			if (Form == null || view == null) return;
			switch (code)
			{
				// Keys is a flags value, so this case matches only Alt plus E with no other
				// modifier; Ctrl+Alt+E matches no case.
				case Keys.Alt | Keys.E:
					view.EnhancedAvailable = !view.EnhancedAvailable;
					break;
				case Keys.Right:
					view.OrientOffsetX += view.NudgeXY;
					break;
				case Keys.Left:
					// Left adds the negated nudge rather than subtracting, so Right then Left
					// cancel out.
					view.OrientOffsetX += -view.NudgeXY;
					break;
				case Keys.Up:
					view.OrientOffsetY += view.NudgeXY;
					break;
				case Keys.Down:
					view.OrientOffsetY += -view.NudgeXY;
					break;
			}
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
