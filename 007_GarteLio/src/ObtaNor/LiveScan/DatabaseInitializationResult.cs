using System.Collections.Generic;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Contains the results of database initialization including loaded dropdown data
    /// </summary>
    public class DatabaseInitializationResult
    {
        /// <summary>
        /// Available status options from VpSoftwareProp1
        /// </summary>
        public List<string> Statuses { get; set; } = new();
        
        /// <summary>
        /// Available locations from pricing_file_locs with short names
        /// </summary>
        public List<string> Locations { get; set; } = new();
        
        /// <summary>
        /// Location hierarchy paths showing full location paths like "Pickup 8/Bay 3/Bay 3- Commons"
        /// </summary>
        public List<string> LocationHierarchy { get; set; } = new();
        
        /// <summary>
        /// Field name being used for location values (long_name, short_name, etc.)
        /// </summary>
        public string LocationFieldName { get; set; } = "long_name";
        
        /// <summary>
        /// Available inventory views from plu_maintenance_vp.plu_format
        /// </summary>
        public List<string> InventoryViews { get; set; } = new();
        
        /// <summary>
        /// Current logged-in user
        /// </summary>
        public string Username { get; set; } = "unknown";
    }
}
