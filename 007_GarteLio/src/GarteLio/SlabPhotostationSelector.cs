using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace GarteLio
{
    /// <summary>
    /// One machine of the photostation set-up tree: the machine's name, the print service
    /// environment it uses, and the tree item that shows it (null until its container exists).
    /// </summary>
    public class SlabPhotostationSelector : INotifyPropertyChanged
    {
        private string actualPrintserviceEnviromentId;

        public event PropertyChangedEventHandler PropertyChanged;

        public SlabPhotostationSelector(string machine)
        {
            Machine = machine;
        }

        public string Machine { get; }

        public TreeViewItem TreeViewItem { get; set; }

        public string ActualPrintserviceEnviromentId
        {
            get { return actualPrintserviceEnviromentId; }
            set
            {
                if (actualPrintserviceEnviromentId == value)
                    return;
                actualPrintserviceEnviromentId = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActualPrintserviceEnviromentId)));
            }
        }

        public override string ToString() => Machine;
    }

    /// <summary>
    /// The machines of the current connection's database, by name, and the print service
    /// environment resolved for them (cleared when a machine's environment changes).
    /// </summary>
    public class RemoteSettings
    {
        public object Environment { get; set; }

        public IEnumerable<string> MachineKeyNames
        {
            get
            {
                using (var database = new GallevanDatabase.GallevanDBDataContext())
                    return database.MachineConfigs.Select(machine => machine.Name).ToList();
            }
        }
    }
}
