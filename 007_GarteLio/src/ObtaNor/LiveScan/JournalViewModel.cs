using System.Collections.Generic;
using Prism.Mvvm;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// The live scan's journal as the screens show it: its entries, raised again on every journal change.
    /// </summary>
    public class JournalViewModel : BindableBase
    {
        private readonly LiveScanModel model;

        public JournalViewModel(LiveScanModel model)
        {
            this.model = model;
            model.JournalChanged += OnJournalChanged;
        }

        public IReadOnlyList<LiveScanJournal.JournalEntry> Entries => model.JournalEntries;

        /// <summary>
        /// Stops following the model's journal.
        /// </summary>
        public void Cleanup()
        {
            model.JournalChanged -= OnJournalChanged;
        }

        private void OnJournalChanged(JournalChangedEvent e)
        {
            RaisePropertyChanged(nameof(Entries));
        }
    }
}
