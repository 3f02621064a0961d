/*
 * Base for tab view models: property change notification, a help text holder and virtual Enter and
 * Leave hooks that do nothing here.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SSAdmin.ViewModel
{
	public class BaseTabViewModel : INotifyPropertyChanged
	{
		public readonly string HelpFilePath;
		protected string helpText;

		public virtual void Enter()
		{
		}
		
		/// <summary>
		/// Called when attempting to leave this tab.
		/// </summary>
		public virtual void Leave()
		{
		}

		public string HelpText
		{
			get
			{
				return helpText;
			}
			set
			{
				helpText = value;
			}
		}

		protected void SetHelp(string helpFile)
		{
		}
		
		/// <summary>
		/// Returns false and raises nothing when the value equals the field by the default equality
		/// comparer. CallerMemberName supplies the calling property's name.
		/// </summary>
		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			RaisePropertyChanged(propertyName);
			return true;
		}
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
		{
			// With no subscribers, nothing is invoked.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(string propertyName)
		{
			RaisePropertyChanged(propertyName);
		}
	}
}
