using System.ComponentModel;

namespace Locator.Model
{
    /// <summary>
    /// The Locator screen's view model that its commands act on and listen to.
    /// </summary>
    public class LocatorViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
