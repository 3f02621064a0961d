/*
 * Groups a job item with a preview image, a slab list and an image list.
 */
using System.Collections.Generic;
using System.Drawing;

namespace JobManagement
{
    public class JobInfo
    {
        public GarteLio.GallevanDatabase.JobItem job;
        public Image jobPreview;
        public List<GarteLio.Slab> slabs;
        public List<Image> slabPreview;
    }
}
