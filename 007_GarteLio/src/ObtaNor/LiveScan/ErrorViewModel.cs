/*
 * Copies every error the model adds into a collection of its own and opens a popup for them.
 * MonitorErrors handles the model's additions: it appends each new error to Errors on the
 * dispatcher thread, then sets IsErrorPopupOpen, whose setter also runs through the dispatcher.
 * Removals from the model are not copied, so Errors only grows. The popup stays open until
 * CloseErrorPopupCommand clears the flag. Dispose has to run to detach the handler from
 * model.Errors.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;
using System.Windows;
using CommunityToolkit.Mvvm.Input;

namespace ObtaNor.LiveScan
{
    public class ErrorViewModel : BindableBase, IDisposable
    {
        #region Private Fields
        private LiveScanModel model;
        private SynchronizeViewModel synchronizeViewModel;
        private Dispatcher dispatcher;

        private ObservableCollection<ErrorInfo> errors;
        private ICommand closeErrorPopupCommand;
        private bool isErrorPopupOpen;
        #endregion
        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorViewModel(LiveScanModel model, SynchronizeViewModel synchronizeViewModel, Dispatcher dispatcher)
        {
            // Initialize properties
            Errors = new ObservableCollection<ErrorInfo>();

            isErrorPopupOpen = false;

            // Assign reference
            this.model = model;
            this.synchronizeViewModel = synchronizeViewModel;
            this.dispatcher = dispatcher;

            // Setup event subscriptions
            model.Errors.CollectionChanged += MonitorErrors;

            // The command has no can-execute condition, so it is enabled even while the popup is
            // already closed.
            this.CloseErrorPopupCommand = new RelayCommand(delegate ()
            {
                // Close the error popup
                IsErrorPopupOpen = false;
            });
        }
        #endregion

        #region Public Properties
        public ObservableCollection<ErrorInfo> Errors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errors; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                errors = value;
            }
        }

        public ICommand CloseErrorPopupCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return closeErrorPopupCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                closeErrorPopupCommand = value;
            }
        }

        public bool IsErrorPopupOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isErrorPopupOpen; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Invoke is synchronous, so a caller on a worker thread waits here until the UI
                // thread has stored the value. SetProperty raises PropertyChanged only when the
                // value differs, so more errors arriving while the popup is open send no new
                // notice.
                dispatcher.Invoke(delegate() {
                    SetProperty(ref isErrorPopupOpen, value);
                });
            }
        }
        #endregion

        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MonitorErrors(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Check if any errors were added to the collection
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                // e.NewItems is read inside the delegate. This works because Invoke finishes
                // before the handler returns.
                dispatcher.Invoke(delegate ()
                {
                    foreach(ErrorInfo error in e.NewItems)
                    {
                        // Add the new error to the errors list
                        Errors.Add(error);
                    }
                });

                // Open the error popup
                IsErrorPopupOpen = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Cleanup collection event subscriptions
            model.Errors.CollectionChanged -= MonitorErrors;
        }

        #endregion
    }
}
