/*
 * Base view model for interactive geometry views. It holds the source model, the pick list, the
 * geometry and hover lists, and three commands. The constructor builds the commands. ClearPicks is
 * enabled only while Picks has entries, Pick defers to the subclass's CanExecutePick and
 * ExecutePick, and Unpick drops the newest pick. Dispose(true) disposes the source model once and
 * releases it. EnableTracking and SuppressPropertyChangeTracking gate
 * OnPropertyTrackableInvalidate, and ActionWithUntrackedProperties turns suppression on for one
 * action and then restores it. FireCommandExecuted passes a command name and arguments to any
 * subscribers.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Threading;
using PririRen;
using FenreLor;
using ValtaVel;
using PelleVio;
using Prism.Commands;
using Prism.Mvvm;
using QuantumBitDesigns.Core;
using IInteractiveGeometry = FenreLor.IInteractiveGeometry;
using RenderedGeometry = ValtaVel.RenderedGeometry;

#endregion

namespace TelneVex
{
    public abstract class AbstractInteractiveGeometryViewModel : BindableBase, IInteractiveGeometryViewModel, INotifyPropertyChanged, ITestableModel, IDisposable
    {
        /// <summary>
        /// Owned by this view model: Dispose(true) disposes it and sets it to null.
        /// </summary>
        protected IInteractiveGeometryModel source;

        private ObservableList<IInteractiveGeometry> _geometry;

        private ObservableList<IInteractiveGeometry> _hover;

        /// <summary>
        /// Starts at None and goes back to None whenever ExecuteClearPicks runs.
        /// </summary>
        private InteractionFlags _interactionFlags = InteractionFlags.None;

        private RenderedGeometry _renderedGeometry;

        private ICommand _pick;

        private ICommand _clearPicks;

        private ICommand _unpick;

        private bool _enableTracking;

        /// <summary>
        /// Also read and written directly by ActionWithUntrackedProperties, not only through its
        /// property.
        /// </summary>
        private bool _suppressPropertyChangeTracking;

        public event CommandExecutedHandler CommandExecuted;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            // A null array is ignored; otherwise each name is raised separately, in the order
            // given.
            if (propertyNames == null)
            {
                return;
            }

            foreach (var propertyName in propertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void UnpickTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // a change on what can be unpicked asks the bound controls to query Unpick again
            (Unpick as DelegateCommand)?.RaiseCanExecuteChanged();
        }


        /// <summary>
        /// Picks and both lists are created before the commands, because the ClearPicks predicate
        /// reads Picks.Count whenever the command is queried.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AbstractInteractiveGeometryViewModel(IInteractiveGeometryModel source, Dispatcher dispatcher)
        {
            this.source = source;
            Picks = new List<Pick>();
           
            Geometry = new ObservableList<IInteractiveGeometry>();
            CurrentHover = new ObservableList<IInteractiveGeometry>();

            // Picks is a plain List, so changing it raises no event; the enabled state follows
            // only when the command is asked again.
            ClearPicks = new DelegateCommand(ExecuteClearPicks, () => Picks.Count > 0);
            Unpick = new DelegateCommand(ExecuteUnpick);
            // The predicate reads the abstract CanExecutePick each time, so the subclass decides
            // when picking is allowed.
            Pick = new DelegateCommand(ExecutePick, () => CanExecutePick);

        }

        protected abstract void ExecutePick();

        protected abstract bool CanExecutePick { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ExecuteClearPicks()
        {
            // The picks are emptied first, and then the interaction state is reset to None.
            Picks.Clear();
            CurrentInteractionFlags = InteractionFlags.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Picks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Picks");
        }


        /// <summary>
        /// For example, picks [a, b, c] become [a, b]. An empty list is left as it is, with no
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ExecuteUnpick()
        {
            // takes back the last pick
            if (Picks.Count > 0)
                Picks.RemoveAt(Picks.Count - 1);
        }

        #region Implementation of IPropertyTrackableBase

        /// <summary>
        /// An empty property name asks bindings to refresh every property. It is raised only when
        /// tracking is on and suppression is off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyTrackableInvalidate()
        {
            // while tracked, an invalidation refreshes every bound property at once
            if (_enableTracking && !_suppressPropertyChangeTracking)
                OnPropertyChanged(string.Empty);
        }


        #endregion

        #region Implementation of IReadOnlyBasicPickVector

        /// <summary>
        /// The attribute targets the auto-property's backing field, keeping the pick vector out of
        /// serialization.
        /// </summary>
        [field: NonSerialized]
        public virtual BasicPickVector PickVector { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }


        /// <summary>
        /// A plain stored value that ExecuteClearPicks resets; the getter and setter add no logic
        /// of their own.
        /// </summary>
        public virtual InteractionFlags CurrentInteractionFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _interactionFlags; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _interactionFlags = value; }
        }

        public RenderedGeometry InProcessGeometry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _renderedGeometry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _renderedGeometry = value; }
        }

        #endregion

        public ICommand Pick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _pick = value; }
        }

        public ICommand ClearPicks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _clearPicks; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _clearPicks = value; }
        }

        public ICommand Unpick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _unpick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _unpick = value; }
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Standard dispose pattern: managed cleanup runs through Dispose(true), and finalization
        /// is then suppressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// True once Dispose has run.
        /// </summary>
        public bool Disposed { [MethodImpl(MethodImplOptions.NoInlining)] get { return disposed; } }

        private bool disposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) returns at once, so disposed stays false and the source is left
            // alone.
            if (!disposing)
            {
                return;
            }
            disposed = true;


            // Because source is nulled after being disposed, a second Dispose call does not
            // dispose it again.
            if (source != null)
            {
                source.Dispose();
                source = null;
            }
        }

        #endregion

        #region Implementation of IGeometryStructures

        public ObservableList<IInteractiveGeometry> Geometry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _geometry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _geometry = value; }
        }

        public List<Pick> Picks { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ObservableList<IInteractiveGeometry> CurrentHover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hover; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _hover = value; }
        }
        #endregion

        #region Implementation of ICommandExecuted

        /// <summary>
        /// CallerMemberName fills command with the caller's name, so a call from ExecutePick with
        /// no name sends "ExecutePick". With no subscribers, nothing is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FireCommandExecuted([CallerMemberName] string command = "", params object[] args)
        {
            if (CommandExecuted != null)
            {
                CommandExecuted(this, new CommandExecutedArgs { Args = args, Command = command });
            }
        }
        #endregion

        #region Implementation of ITestableModel

        /// <summary>
        /// Together with suppression, this gates the all-properties refresh in
        /// OnPropertyTrackableInvalidate.
        /// </summary>
        public bool EnableTracking { [MethodImpl(MethodImplOptions.NoInlining)] get { return _enableTracking; } [MethodImpl(MethodImplOptions.NoInlining)] set { _enableTracking = value; } }

        /// <summary>
        /// ActionWithUntrackedProperties works on the field directly.
        /// </summary>
        public bool SuppressPropertyChangeTracking { [MethodImpl(MethodImplOptions.NoInlining)] get { return _suppressPropertyChangeTracking; } [MethodImpl(MethodImplOptions.NoInlining)] set { _suppressPropertyChangeTracking = value; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActionWithUntrackedProperties(Action action)
        {
            // Saving and restoring the previous value makes nested calls work. An inner call
            // restores true, and only the outer call returns the flag to false.
            var previous = _suppressPropertyChangeTracking;
            _suppressPropertyChangeTracking = true;
            try
            {
                action?.Invoke();
            }
            finally
            {
                // Restored in finally, so an exception from the action cannot leave suppression
                // switched on.
                _suppressPropertyChangeTracking = previous;
            }
        }

        #endregion
    }
}
