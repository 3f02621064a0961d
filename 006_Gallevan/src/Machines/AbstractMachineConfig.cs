using GarteLio.GallevanDatabase;
using PrideTra.Manners;

namespace GarteLio.Systems.Machine
{
    /// <summary>
    /// A machine configuration record as the preferences show it: its kind and product name, and
    /// the manner (plug-in) that runs it.
    /// </summary>
    public class AbstractMachineConfig
    {
        public AbstractMachineConfig(MachineConfig config)
        {
            this.Config = config;
        }

        public MachineConfig Config { get; }

        public MachineType MachineType => (MachineType)this.Config.RecordType;

        public string ProductName => this.Config.ProductName;

        /// <summary>
        /// The manner that runs this machine: the machines share the manner plug-ins.
        /// </summary>
        public Manner MannerLoader(bool reload) => MannerSettings.MannerLoader(reload);
    }
}
