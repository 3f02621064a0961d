using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// What VendorProduct reads and writes through its Database.
    /// </summary>
    public partial class GallevanDBDataContext
    {
        /// <summary>
        /// The slabtribute definitions with their vendor product versions, read into memory.
        /// </summary>
        public IEnumerable<SlabtributeDefinition> VendorSlabtributes => SlabtributeDefinitions.AsEnumerable();

        /// <summary>
        /// Stores the image as PNG in the product's storage file; nothing when the product has no
        /// storage or no image is given.
        /// </summary>
        public void SaveThumbnail<T>(VendorProduct product, T image) where T : Image
        {
            if (image == null || product.FileHelper == null || string.IsNullOrEmpty(product.StorageID))
            {
                return;
            }
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                product.FileHelper.SaveFile(stream, product.StorageID);
            }
        }
    }
}
