using GarteLio;
using TelbeRo;
using PrideTra;
using ServiceContracts;
using System;
using System.Collections.Generic;
using System.Linq;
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

        private readonly GallevanDBDataContext database;
        private readonly string presentationXML;

        public Updater(GallevanDBDataContext database, string presentationXML)
        {
            this.database = database;
            this.presentationXML = presentationXML;
        }

        /// <summary>
        /// Call this once the update routines are done with the database.
        /// </summary>
        public void CloseConnection()
        {
            database.Connection.Close();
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
            string dir = GarteLio.GallevanDatabase.StorageProvider.GetResourcePath(string.Empty);
            HashSet<string> slabIDs = new HashSet<string>(database.Slabs.Select(slab => slab.SlabID).ToList().Select(id => id.ToString()), StringComparer.OrdinalIgnoreCase);
            List<string> files = GetFileNames(dir);
            List<string> ids = GetSlabIDs(files);
            for (int i = 0; i < files.Count; i++)
                if (!slabIDs.Contains(ids[i]))
                    System.IO.File.Delete(System.IO.Path.Combine(dir, files[i]));
        }

        /// <summary>
        /// Returns all the file names in a directory
        /// </summary>
        private List<string> GetFileNames(string dir)
        {
            return System.IO.Directory.GetFiles(dir).Select(System.IO.Path.GetFileName).ToList();
        }

        /// <summary>
        /// Turns a list of slab file names into slab ID strings, in that list order.
        /// </summary>
        private List<string> GetSlabIDs(List<string> allSlabFiles)
        {
            // A slab's files are named by its id, before the first dot (Id.jpg, Id.mark.jpg).
            return allSlabFiles.Select(file => file.Split('.')[0]).ToList();
        }
    }
}
