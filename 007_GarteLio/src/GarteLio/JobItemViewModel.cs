using System.Windows.Media.Imaging;
using GarteLio.GallevanDatabase;
using System.ComponentModel;
using System.Windows.Threading;
using Prism.Commands;

namespace GarteLio
{
    /// <summary>
    /// View model for individual job items
    /// </summary>
    public class JobItemViewModel
    {
        JobItem jobItem;
        readonly BitmapSource bitmapSource;

        /// <summary>
        /// The constructor ignores its database argument and never creates a bitmap, so Bitmap
        /// stays null.
        /// </summary>
        public JobItem JobItem { get { return jobItem; } }
        public string Description { get { return jobItem.Description; } }
        public BitmapSource Bitmap { get { return bitmapSource; } }
        /// <summary>
        /// Initializes a new instance of the <see cref="JobItemViewModel"/> class.
        /// </summary>
        /// <param name="jobItem">The job item.</param>
        /// <param name="database">The database.</param>
        public JobItemViewModel(JobItem jobItem, GallevanDBDataContext database)
        {
            this.jobItem = jobItem;
        }

    }
}
