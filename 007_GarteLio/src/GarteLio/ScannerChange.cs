/*
 * Describes one scanned slab's pending change: its current and new location, the kind of change,
 * its state, material and name, and whether it was applied. Identity comes from the attached
 * BarcodeScan, because Equals and GetHashCode both use its InventoryID, so two instances with the
 * same ID collapse to one in sets or dictionaries. Timestamp, InventoryID and SlabID read through
 * Scan, which must be assigned before they are used. ScanSlabUID is fixed when the object is
 * constructed.
 */
using TelbeRo;
using System;
using System.Data.Linq;
using System.Windows;

namespace GarteLio
{
    public class ScannerChange : IEquatable<ScannerChange>
    {
        private Guid _scanSlabUID;
        private SlabState _slabState;
        private DateTime _slabCreationDate;
        /// <summary>
        /// Type here is the nested enum below, not System.Type, because the nested name hides the
        /// System one inside this class.
        /// </summary>
        private Type _changeType;
        private BarcodeScan _scan;
        private string _currentLocation;
        private string _newLocation;
        private bool _insertUnknown;
        public string status;
        private bool _isMissing;
        private bool _applied;
        private bool _applyWithoutChange;
        private string _material;
        private string _name;

        public Guid ScanSlabUID
        {
            get { return _scanSlabUID; }
            private set { _scanSlabUID = value; }
        }

        public bool Equals(ScannerChange other)
        {
            // other != null compares references, since no operator is overloaded; two changes
            // whose InventoryIDs are both null count as equal.
            return other != null && InventoryID == other.InventoryID;
        }

        public SlabState SlabState
        {
            get { return _slabState; }
            set { _slabState = value; }
        }


        public DateTime SlabCreationDate
        {
            get { return _slabCreationDate; }
            set { _slabCreationDate = value; }
        }


        public Type ChangeType
        {
            get { return _changeType; }
            set { _changeType = value; }
        }


        public BarcodeScan Scan
        {
            get { return _scan; }
            set { _scan = value; }
        }

        public string CurrentLocation
        {
            get { return _currentLocation; }
            set { _currentLocation = value; }
        }

        public string NewLocation
        {
            get { return _newLocation; }
            set { _newLocation = value; }
        }
        public bool InsertUnknown
        {
            get { return _insertUnknown; }
            set { _insertUnknown = value; }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        public bool IsMissing
        {
            get { return _isMissing; }
        }
        public bool Applied
        {
            get { return _applied; }
            set { _applied = value; }
        }
        public bool ApplyWithoutChange
        {
            get { return _applyWithoutChange; }
            set { _applyWithoutChange = value; }
        }
        public string Material
        {
            get { return _material; }
            set { _material = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public DateTime Timestamp
        {
            // Throws NullReferenceException when Scan is null, and so do InventoryID and SlabID.
            get { return Scan.Timestamp; }
            set { Scan.Timestamp = value; }
        }
        public override bool Equals(object obj)
        {
            if (obj is ScannerChange change)
            {
                return Equals(change);
            }
            return false;
        }
        public string InventoryID
        {
            get { return Scan.InventoryID; }
        }
        public Guid SlabID
        {
            get { return Scan.SlabID; }
        }
        public override string ToString()
        {
            // The ?. lets this print with no Scan attached: the ID part is then empty, giving for
            // example ": A1, new loc: B2".
            return $"{_scan?.InventoryID}: {_currentLocation}, new loc: {_newLocation}";
        }

        public override int GetHashCode()
        {
            // Equal changes share an InventoryID and so get the same hash. Example: an ID that
            // hashes to 5 gives 5 ^ 100 = 97. A null InventoryID throws here.
            return InventoryID.GetHashCode() ^ 100;
        }

        public ScannerChange(Guid? scanSlabUID = null, bool applied = false)
        {
            // A UID passed in by the caller is kept; otherwise each instance gets a fresh Guid.
            ScanSlabUID = scanSlabUID ?? Guid.NewGuid();
            // The applied argument sets ApplyWithoutChange, while Applied itself starts false.
            ApplyWithoutChange = applied;
        }

        public enum Type
        {
            NoChange,
            LocationChanged,
            UnknownSlab,
            Unscanned,
        }
    }
}
