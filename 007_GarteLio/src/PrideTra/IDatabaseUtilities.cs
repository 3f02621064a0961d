using System;
using System.Runtime.InteropServices;

namespace PrideTra
{
    /// <summary>
    /// Gallevan database utilities for scripting with libraries (like Python or VBA).
    /// </summary>
    [Guid("8082D01B-0241-4F8F-874A-F2DBB78D8A5B")]
    [ComVisible(true)]
    public interface IDatabaseUtilities
    {
        /// <summary>
        /// Establish a connection using all of the given information.
        /// </summary>
        string RegisterConnection(string server, string catalog, string attachedFile, string username, string password,
            string slabDataDir, string dataDirUsername, string dataDirPassword);

        /// <summary>
        /// Establish a connection using a properly formatted string.
        /// </summary>
        string RegisterConnection(string connectionInfo);

        /// <summary>
        /// Check whether a connection has been established with the provided name.
        /// </summary>
        /// <returns>True if the connection exists. False otherwise.</returns>
        bool ConnectionExists(string connectionName);

        /// <summary>
        /// Remove all of the registered connections. CALL THIS FUNCTION ON SHUTDOWN.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Trigger a migration of remnants displayed in the job view as well as auto cut record generation
        /// based on the nested output of an external nester.
        /// </summary>
        bool BuildRemnants(string connectionName, Guid jobItemID, Guid slabID);

        /// <summary>
        /// Remove all remnants from the specified plan view (use the nesting app name as the plan view to 
        /// remove unplanned remnants).
        /// </summary>
        bool DestroyRemnants(string connectionName, string view, Guid slabID);

        /// <summary>
        /// Cause the remnants to update to the latest stock slabtributes.
        /// </summary>
        bool UpdatePresentation(string connectionName, Guid slabID);

        /// <summary>
        /// Import the contents as a single slab record (including png and metadata).
        /// </summary>
        bool ImportSlab(string connectionName, string slabFile);

        /// <summary>
        /// Export the entire slab record as a mixed png+metadata file with optional metadata filtering via PropertyViews.
        /// </summary>
        bool ExportSlab(string connectionName, Guid slabID, string propertyView, string slabFile);

        /// <summary>
        /// Trigger slab labeling to occur with static DXF file.
        /// </summary>
        bool PrintLabel(string connectionName, Guid slabID);

        /// <summary>
        /// Update the production metrics based upon automated nesting data import.
        /// </summary>
        bool UpdateMetrics(string connectionName, Guid jobItemID);

        /// <summary>
        /// Establish a remnant using a specified region of the provided image.
        /// </summary>
        /// <param name="region">Float array of image coordinates to define region of interest per remnant. Order:
        /// x,y,x,y,x,y,x,y (clockwise). Note: range [-1,1], so -1,-1 represents top left and 1,1 represents bottom 
        /// right.</param>
        Guid DefineRemnant(string connectionName, Guid slabID, float[] region);
    }
}
