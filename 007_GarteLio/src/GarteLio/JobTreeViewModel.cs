using System.Windows.Media.Imaging;
using GarteLio.GallevanDatabase;
using System.Windows.Threading;

namespace GarteLio
{
    /// <summary>
    /// View model for individual job log tree items.
    /// </summary>
    public class JobTreeViewModel
    {
        readonly string name;
        readonly BitmapSource bitmapSource;
        readonly bool isJob;
        GallevanDatabase.JobItem jobItem;
        public string Name { get { return name; } }
        public BitmapSource Thumbnail { get { return bitmapSource; } }
        /// <summary>
        /// Headers have no job item, so they never report a thumbnail.
        /// </summary>
        public bool HasThumbnail { get { return jobItem != null && jobItem.Thumbnail1 != null; } }
        public bool IsJob { get { return isJob; } }
        public JobItem JobItem { get { return jobItem; } set { jobItem = value; } }

    /// <summary>
    /// Initializes a new instance of the <see cref="JobTreeViewModel"/> class.
    /// </summary>
    /// <param name="job">The job.</param>
    public JobTreeViewModel(Job job)
        {
            // Header rows take their text from the job's details and have no job item.
            this.name = job.DetailsString;
            isJob = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobTreeViewModel"/> class.
        /// </summary>
        /// <param name="jobItem">The job item.</param>
        /// <param name="database">The database.</param>
        public JobTreeViewModel(JobItem jobItem, GallevanDBDataContext database)
        {
            this.jobItem = jobItem;
            name = jobItem.Description;

            if (jobItem.Thumbnail1 != null)
            {
                // The thumbnail is converted once, when the view model is built.
                bitmapSource = Utilities.ByteArrayToBmpSrc(jobItem.Thumbnail1);
            }
        }
    }
}
