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
        /// The presentation options the images are drawn with, read from the presentation XML.
        /// </summary>
        private GarteLio.PresentationOptions Options
        {
            get
            {
                using (var reader = new System.IO.StringReader(presentationXML))
                    return (GarteLio.PresentationOptions)new System.Xml.Serialization.XmlSerializer(typeof(GarteLio.PresentationOptions)).Deserialize(reader);
            }
        }

        /// <summary>
        /// The presentation images: the Presentation folder of the slab data share.
        /// </summary>
        private GarteLio.PresentationDirectory Directory => new GarteLio.PresentationDirectory(GarteLio.GallevanDatabase.StorageProvider.GetResourcePath("Presentation"));

        /// <summary>
        /// Redraws the presentation image of the slab with the given id; false when no slab has
        /// that id or its image cannot be read.
        /// </summary>
        public bool UpdateSingleSlab(Guid id)
        {
            if (!database.Slabs.Any(slab => slab.SlabID == id))
                return false;
            return Directory.Update(GetPresentationSlab(id), Options);
        }

        public void UpdateAllSlabs()
        {
            var directory = Directory;
            var options = Options;
            foreach (var slab in GetSlabImageList())
                directory.Update(slab, options);
        }

        private List<GarteLio.PresentationDirectory.PresentationSlab> GetSlabImageList()
        {
            return database.Slabs.Select(slab => slab.SlabID).ToList().Select(GetPresentationSlab).ToList();
        }

        /// <summary>
        /// A slab is presented from its image on the slab data share, named by its id.
        /// </summary>
        private GarteLio.PresentationDirectory.PresentationSlab GetPresentationSlab(Guid id)
        {
            return new GarteLio.PresentationDirectory.PresentationSlab(id, GarteLio.GallevanDatabase.StorageProvider.GetResourcePath(id + ".jpg"));
        }

        /// <summary>
        /// Removes image files not associated with a ProductSlab
        /// </summary>
        public void RemoveInvalidImages()
        {
            string dir = Directory.Path;
            if (System.IO.Directory.Exists(dir))
                RemoveFilesOfNoSlab(dir);
        }

        /// <summary>
        /// remove slab data files not associated with a ProductSlab
        /// </summary>
        public void RemoveInvalidSlabFiles()
        {
            RemoveFilesOfNoSlab(GarteLio.GallevanDatabase.StorageProvider.GetResourcePath(string.Empty));
        }

        /// <summary>
        /// Deletes the files of the folder whose names start with no slab's id, written with or
        /// without hyphens.
        /// </summary>
        private void RemoveFilesOfNoSlab(string dir)
        {
            HashSet<Guid> slabIDs = new HashSet<Guid>(database.Slabs.Select(slab => slab.SlabID).ToList());
            List<string> files = GetFileNames(dir);
            List<string> ids = GetSlabIDs(files);
            for (int i = 0; i < files.Count; i++)
                if (!Guid.TryParse(ids[i], out Guid id) || !slabIDs.Contains(id))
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
