// Stands in for another program's SQLite machine database, not served here: its settings and machines holder
// (GarteLio.core.MachineDatabase) and its table access (FENDETO.Modeling.DBaccess). There is no SQLite engine here:
// no settings or machines are ever loaded and no database file opens.
using System.Collections.Generic;

namespace GarteLio.core
{
    /// <summary>The machine database's settings and machines: always none here.</summary>
    public class MachineDatabase
    {
        private static readonly MachineDatabase instance = new MachineDatabase();

        private MachineDatabase() { }

        public static MachineDatabase GetInstance() => instance;

        /// <summary>The machines read by <see cref="loadMachines"/>: none here.</summary>
        public List<string> Machines { get; } = new List<string>();

        /// <summary>Reads the database's settings: there are none here.</summary>
        public void Loadsettings() { }

        /// <summary>Reads the database's machines: there are none here.</summary>
        public void loadMachines() => Machines.Clear();
    }
}

namespace FENDETO.Modeling
{
    /// <summary>Access to a machine database file. No file opens here.</summary>
    public class DBaccess
    {
        private static readonly DBaccess instance = new DBaccess();

        private DBaccess() { }

        public static DBaccess GetInstance() => instance;

        /// <summary>Opens the database file: false always, there is no SQLite engine here.</summary>
        public bool Open(string file) => false;

        /// <summary>Empties the open database's tables: none is ever open.</summary>
        public void ClearTables() { }

        public void Close() { }
    }
}
