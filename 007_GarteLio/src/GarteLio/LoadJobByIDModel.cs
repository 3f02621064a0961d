using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

namespace GarteLio
{
    /// <summary>
    /// View model for the LoadJobByIDWindow class
    /// </summary>
    public class LoadJobByIDModel : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Gets or sets the current value of the "Job ID" field.
        /// </summary>
        /// <value>The current job ID.</value>
        string currentJobID;
        /// <summary>
        /// Gets or sets the filtered items.
        /// </summary>
        /// <value>The filtered items.</value>
        ObservableCollection<JobTreeViewModel> filteredItems;

        /// <summary>
        /// bool to show the job item tree view
        /// </summary>
        bool showJobItems;

        JobTreeViewModel selectedJobItem;
        string m_jobID;

        List<JobTreeViewModel> m_treeItems;

        /// <summary>
        /// Gets or sets the current job ID.
        /// </summary>
        /// <value>The current job ID.</value>
        public string CurrentJobID
        {
            get { return currentJobID; }
            set
            {
                SetProperty(ref currentJobID, value);
            }
        }
        /// <summary>
        /// Gets or sets the selected job item.
        /// </summary>
        /// <value>The selected job item.</value>
        public JobTreeViewModel SelectedJobItem
        {
            get { return selectedJobItem; }
            set
            {
                SetProperty(ref selectedJobItem, value);

                if (value != null)
                {
                    // A job header has no job item, so choosing one shows items instead of setting
                    // an ID.
                    if (selectedJobItem.IsJob && selectedJobItem.JobItem == null)
                    {
                        ShowJobItems = true;
                    }
                    else
                    {
                        ShowJobItems = false;
                        CurrentJobID = value.JobItem.WWRef.ToString();
                    }
                }
            }
        }

        public void NextJobItem()
        {
            if (filteredItems == null)
            {
                return;
            }
            // IndexOf gives -1 for no selection, so Next starts at the first item.
            CalculateIndex(filteredItems.IndexOf(selectedJobItem) + 1);
        }

        public void PreviousJobItem()
        {
            if (filteredItems == null)
            {
                return;
            }
            CalculateIndex(filteredItems.IndexOf(selectedJobItem) - 1);
        }

        private void CalculateIndex(int a)
        {
            if (filteredItems.Count == 0)
            {
                return;
            }
            // Indexes wrap: before the first goes to the last and after the last goes to the
            // first.
            if(a < 0)
            {
                a = filteredItems.Count - 1;
            }
            if (a > filteredItems.Count - 1)
            {
                a = 0;
            }
            SelectedJobItem = filteredItems[a];
        }

        /// <summary>
        /// Gets or sets a value indicating the state of the show job items flag.
        /// </summary>
        /// <value>
        /// True   The show job items.
        /// false  Indicates the hide job items.
        /// </value>
        public bool ShowJobItems
        {
            get { return showJobItems; }
            set
            {
                SetProperty(ref showJobItems, value);
                // NotShowJobItems is computed, so its change has to be raised here by hand.
                RaisePropertyChanged("NotShowJobItems");
            }
        }

        public bool NotShowJobItems
        {
            get { return !showJobItems; }
        }

        public string JobID
        {
            get { return m_jobID; }
            set
            {
                SetProperty(ref m_jobID, value);
                // Filtering is a case-sensitive substring match on Name; empty text shows every
                // item, and a matching header does not bring its items along.
                FilteredJobItems = new ObservableCollection<JobTreeViewModel>(new ObservableCollection<JobTreeViewModel>(m_treeItems.Where(x => string.IsNullOrEmpty(value) || (x.Name != null && x.Name.Contains(value)))));
            }
        }
        /// <summary>
        /// Gets or sets the filtered items.
        /// </summary>
        /// <value>The filtered items.</value>
        public ObservableCollection<JobTreeViewModel> FilteredJobItems
        {
            get { return filteredItems; }
            set { SetProperty(ref filteredItems, value); }
        }

        public LoadJobByIDModel(GallevanDBDataContext database, Dispatcher dispatcher = null)
        {
            // Only items with no quote and no parent are loaded, in pages of 500 by job ID, and
            // finished items are dropped after loading.
            var jobItem = database.JobItems.OrderBy(x => x.Description).Where(x => string.IsNullOrEmpty(x.Quote) && string.IsNullOrEmpty(x.ParentID))
                .PaginateWithReps((x) => x.JobUID, 500)
                .Where(x => !x.Complete);

            // Build the job headers followed by their job items
            m_treeItems = new List<JobTreeViewModel>();
            // A header is added only when the job's details load, followed by all of its items, so
            // the list reads as a flat tree.
            foreach (var job in jobItem.GroupBy(x => x.JobUID))
            {
                var first = job.First();
                if (first.Job != null)
                {
                    m_treeItems.Add(new JobTreeViewModel(first.Job));
                }

                foreach (var item in job)
                {
                    m_treeItems.Add(new JobTreeViewModel(item, database));
                }
            }

            FilteredJobItems = new ObservableCollection<JobTreeViewModel>(m_treeItems);
        }

    }
}
