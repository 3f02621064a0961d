/*
 * A named node that raises change notices and whose Items are further named nodes.
 */
using System.Collections.ObjectModel;

namespace GarteLio.ViewModels
{
    public interface INamedCollection : System.ComponentModel.INotifyPropertyChanged
    {
        string Name { get; }

        ObservableCollection<INamedCollection> Items { get; }
    }

}
