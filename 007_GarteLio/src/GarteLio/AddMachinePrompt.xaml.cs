using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarteLio
{
	public partial class AddMachinePrompt : Window
	{
		bool OK = false;

		public AddMachinePrompt()
		{
			InitializeComponent();
		}

		public string MachineName
		{
			get
			{
				return tboxName.Text;
			}
		}

		public bool IsCamera
		{
			get
			{
				// The cast assumes IsChecked is never null, which holds while the checkbox is not
				// three-state.
				return (bool)chkboxCamera.IsChecked;
			}
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// Names compare with exact, case-sensitive equality, so "Saw" and "saw" are treated as
			// different machines. The machines are those of the current database (a machine's name is its ID).
			if (MachineExists(tboxName.Text))
			{
				MessageBox.Show("This machine already exists. Please choose another name.", "Machine exists", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
			else
			{
				// The OK flag lets the caller tell a confirmed name from a window closed any other
				// way.
				this.OK = true;
				Close();
			}
		}

		static bool MachineExists(string name)
		{
			using (var database = new GallevanDatabase.GallevanDBDataContext())
				return database.MachineConfigs.Any(x => x.ID == name);
		}
	}
}
