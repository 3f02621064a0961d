/*
 * Connects the quote model's drawing tools to the window. Six commands each make one of six pick
 * handler instances the model's active editor. The model's change notices then drive this view
 * model: it raises its In… flags and PickHelp, and rebuilds PickHandlerParameters from the active
 * handler. Each rebuilt entry is an InteractionParameter owned by that handler, so an edited value
 * flows back to it through SetParameter. ParameterTemplateSelector picks each entry's editor by
 * the runtime type of its value.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;

using CalvoTia;
using TelbeRo;
using MeldaRen;
using Prism.Mvvm;

#nullable disable

namespace SSQuote.Model
{
    public class InteractionParameter : BindableBase
    {
        private string _name;
        private object _value;

        /// <summary>
        /// The tuple assigns Name, Value and Owner in that order, so Owner is still null when Value
        /// is set and the starting value is not sent back to the handler.
        /// </summary>
        public InteractionParameter(string name, object value, AbstractPickHandler owner) =>
            (Name, Value, Owner) = (name, value, owner);

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        /// <summary>
        /// A value typed in goes to the handler as its parameter.
        /// </summary>
        public object Value
        {
            get => _value;
            set
            {
                // SetProperty returns false for an equal value, so only a real change reaches the
                // handler.
                if (SetProperty(ref _value, value))
                    Owner?.SetParameter(Name, value);
            }
        }
        public AbstractPickHandler Owner { get; set; }
    }

    /// <summary>
    /// Picks the data template used to edit a parameter: the one the view keeps for the type of
    /// its value.
    /// </summary>
    public class ParameterTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The resource key is the value's runtime type: a double value finds a template keyed
            // by typeof(double). A null value, or no such resource, falls back to the base
            // selector.
            if (item is InteractionParameter parameter && parameter.Value != null && container is FrameworkElement element
                && element.TryFindResource(new DataTemplateKey(parameter.Value.GetType())) is DataTemplate template)
                return template;
            return base.SelectTemplate(item, container);
        }
    }

    public sealed class InteractionViewModel : BindableBase, IDisposable
    {
        private QuoteModel model;
        private ICommand _moveCommand, _stretchCommand, _rotateCommand, _dimensionCommand, _attachFeatureCommand, _filletCommand;
        private TransformPickHandler transformPickHandler;
        private DimensionPickHandler dimensionPickHandler;
        private MovePickHandler movePickHandler;
        private FilletPickHandler filletPickHandler;
        private RotatePickHandler rotatePickHandler;
        private AttachFeaturePickHandler attachFeaturePickHandler;
        private bool disposed;

        /// <summary>
        /// The tools work on the quote model's drawing; the ones made without a model take it as
        /// their creation model.
        /// </summary>
        public InteractionViewModel(QuoteModel model)
        {
            this.model = model ?? throw new ArgumentNullException(nameof(model));
            // This is a static member, so it is shared by every pick handler and each new view
            // model replaces it. It is set before any handler is built.
            AbstractPickHandler.creationModel = model;
            transformPickHandler = new TransformPickHandler(model);
            dimensionPickHandler = new DimensionPickHandler();
            movePickHandler = new MovePickHandler();
            filletPickHandler = new FilletPickHandler(model);
            rotatePickHandler = new RotatePickHandler();
            attachFeaturePickHandler = new AttachFeaturePickHandler();

            // Each command reuses the one handler instance kept in its field, so choosing a tool
            // again returns to the same handler object.
            MoveCommand = new Prism.Commands.DelegateCommand(() => model.ActiveEditor = movePickHandler);
            StretchCommand = new Prism.Commands.DelegateCommand(() => model.ActiveEditor = transformPickHandler);
            RotateCommand = new Prism.Commands.DelegateCommand(() => model.ActiveEditor = rotatePickHandler);
            DimensionCommand = new Prism.Commands.DelegateCommand(() => model.ActiveEditor = dimensionPickHandler);
            AttachFeatureCommand = new Prism.Commands.DelegateCommand(() => model.ActiveEditor = attachFeaturePickHandler);
            FilletCommand = new Prism.Commands.DelegateCommand(() => model.ActiveEditor = filletPickHandler);

            model.PropertyChanged += model_PropertyChanged;
            model.ActiveEditor_Changed += model_ActiveEditor_Changed;
            // Pick steps are followed only if the model had a pick model when this was built;
            // Dispose makes the same check before detaching.
            if (model.PickModel != null)
                model.PickModel.Interaction.PropertyChanged += pickHandler_PropertyChanged;
        }

        private void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(QuoteModel.ActiveEditor))
                UpdatePickHandlerParameters();
        }

        /// <summary>
        /// Another tool (or none) is active: the flags and the help follow it.
        /// </summary>
        private void model_ActiveEditor_Changed(bool active_)
        {
            RaisePropertyChanged(nameof(InDimensionPickHandler));
            RaisePropertyChanged(nameof(InTransformPickHandler));
            RaisePropertyChanged(nameof(InMovePickHandler));
            RaisePropertyChanged(nameof(InRotatePickHandler));
            RaisePropertyChanged(nameof(InAttachFeaturePickHandler));
            RaisePropertyChanged(nameof(InFilletPickHandler));
            RaisePropertyChanged(nameof(PickHelp));
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            // The editor is cleared while the handlers are still attached, so the change it brings
            // can still reach this view model before the detaching below.
            model.ActiveEditor = null;
            model.PropertyChanged -= model_PropertyChanged;
            model.ActiveEditor_Changed -= model_ActiveEditor_Changed;
            if (model.PickModel != null)
                model.PickModel.Interaction.PropertyChanged -= pickHandler_PropertyChanged;
        }

        /// <summary>
        /// A finished transform leaves the tool.
        /// </summary>
        private void transformPickHandler_OnComplete()
        {
            // Only the transform tool itself is cleared; if another tool became active first, that
            // tool stays.
            if (model.ActiveEditor == transformPickHandler)
                model.ActiveEditor = null;
        }

        /// <summary>
        /// Each step the active tool takes (a click, not a move of the pointer) changes its help and
        /// may change its parameters.
        /// </summary>
        private void pickHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes of the interaction's Flags count, and none while no tool is active.
            if (model.ActiveEditor == null || e.PropertyName != nameof(FenreLor.GeometryModelInteraction.Flags))
                return;
            RaisePropertyChanged(nameof(PickHelp));
            UpdatePickHandlerParameters();
        }

        private void UpdatePickHandlerParameters()
        {
            AbstractPickHandler handler = model.ActiveEditor;
            // A new collection is built rather than the old one cleared, so bound views get one
            // change notice for the whole list. With no active tool the list is empty, and until
            // the first rebuild the property is null.
            _parameters = new ObservableCollection<InteractionParameter>();
            if (handler != null)
                foreach (var parameter in handler.Parameters)
                    _parameters.Add(new InteractionParameter(parameter.Key, parameter.Value, handler));
            RaisePropertyChanged(nameof(PickHandlerParameters));
        }

        private ObservableCollection<InteractionParameter> _parameters = null;
        public ObservableCollection<InteractionParameter> PickHandlerParameters
        {
            get => _parameters;
        }

        #region Properties
        public ICommand MoveCommand { get => _moveCommand; set => SetProperty(ref _moveCommand, value); }
        public ICommand StretchCommand { get => _stretchCommand; set => SetProperty(ref _stretchCommand, value); }
        public ICommand RotateCommand { get => _rotateCommand; set => SetProperty(ref _rotateCommand, value); }
        public ICommand DimensionCommand { get => _dimensionCommand; set => SetProperty(ref _dimensionCommand, value); }
        public ICommand AttachFeatureCommand { get => _attachFeatureCommand; set => SetProperty(ref _attachFeatureCommand, value); }
        public ICommand FilletCommand { get => _filletCommand; set => SetProperty(ref _filletCommand, value); }
        /// <summary>
        /// These are computed on each read from the active editor and keep no state, so bindings
        /// learn of a change only through the notices raised in model_ActiveEditor_Changed.
        /// </summary>
        public bool InDimensionPickHandler { get => model.ActiveEditor == dimensionPickHandler; }
        public bool InTransformPickHandler { get => model.ActiveEditor == transformPickHandler; }
        public bool InMovePickHandler { get => model.ActiveEditor == movePickHandler; }
        public bool InRotatePickHandler { get => model.ActiveEditor == rotatePickHandler; }
        public bool InAttachFeaturePickHandler { get => model.ActiveEditor == attachFeaturePickHandler; }
        public bool InFilletPickHandler { get => model.ActiveEditor == filletPickHandler; }
        /// <summary>
        /// Null while no tool is active.
        /// </summary>
        public string PickHelp { get => model.ActiveEditor?.GetHelp(); }
        #endregion
    }
}
