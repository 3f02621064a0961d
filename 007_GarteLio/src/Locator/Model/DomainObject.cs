using System.ComponentModel;

namespace Locator.Model
{
    /// <summary>
    /// The base of the Locator's models: tells bound views of property changes.
    /// </summary>
    public abstract class DomainObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }
}
