using GarteLio;
using TelbeRo;
using PrideTra;
using ServiceContracts;
using System;
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Windows;
using System.Data.Linq;
using System.Data.SqlClient;

namespace PrideTra
{
    /// <summary>
    /// Refreshes slab presentation images and removes files that no slab refers to.
    /// </summary>
    public class Updater
    {
        /// <summary>
        /// Always true for every instance.
        /// </summary>
        public bool Enabled => true;

        public Updater(GallevanDBDataContext database, string presentationXML)
        {

        }

        /// <summary>
        /// Call this once the update routines are done with the database.
        /// </summary>
        public void CloseConnection()
        {
        }

        /// <summary>
        /// Returns a bool for the slab with the given id; every call shown returns true.
        /// </summary>
        public bool UpdateSingleSlab(Guid id)
        {
            return true;
        }

        public void UpdateAllSlabs()
        {
        }

        private List<GarteLio.PresentationDirectory.PresentationSlab> GetSlabImageList()
        {
            return null;
        }

        /// <summary>
        /// Removes image files not associated with a ProductSlab
        /// </summary>
        public void RemoveInvalidImages()
        {
        }

        /// <summary>
        /// remove slab data files not associated with a ProductSlab
        /// </summary>
        public void RemoveInvalidSlabFiles()
        {
        }

        /// <summary>
        /// Returns all the file names in a directory
        /// </summary>
        private List<string> GetFileNames(string dir)
        {
            return null;
        }

        /// <summary>
        /// Turns a list of slab file names into slab ID strings, in that list order.
        /// </summary>
        private List<string> GetSlabIDs(List<string> allSlabFiles)
        {
            return null;
        }
    }
}
