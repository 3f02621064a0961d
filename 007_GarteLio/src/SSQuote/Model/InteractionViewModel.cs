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
    /// <summary>
    /// One editable parameter of the active pick handler, shown by name and value in the ribbon.
    /// </summary>
    public class InteractionParameter : BindableBase
    {
        private string _name;
        private object _value;

        public InteractionParameter(string name, object value, AbstractPickHandler owner) =>
            (Name, Value, Owner) = (name, value, owner);

        public string Name { get => null; set { } }
        public object Value { get => null; set { } }
        public AbstractPickHandler Owner { get; set; }
    }

    /// <summary>
    /// Picks the data template used to edit a parameter.
    /// </summary>
    public class ParameterTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return null;
        }
    }

    /// <summary>
    /// Exposes the move, stretch, rotate, dimension, attach and fillet tools, which pick handler is
    /// active, its help text and its editable parameters. It is disposable so its subscriptions to
    /// the model and handlers can be released.
    /// </summary>
    public sealed class InteractionViewModel : BindableBase, IDisposable
    {
        private QuoteModel model;
        /// <summary>
        /// One command per tool, each starting the matching pick handler.
        /// </summary>
        private ICommand _moveCommand, _stretchCommand, _rotateCommand, _dimensionCommand, _attachFeatureCommand, _filletCommand;
        private TransformPickHandler transformPickHandler;
        private DimensionPickHandler dimensionPickHandler;
        private MovePickHandler movePickHandler;
        private FilletPickHandler filletPickHandler;
        private bool disposed;

        public InteractionViewModel(QuoteModel model)
        {
        }

        private void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void model_ActiveEditor_Changed(bool active_)
        {
        }

        public void Dispose()
        {
        }

        private void transformPickHandler_OnComplete()
        {
        }

        private void pickHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the parameter list when the active pick handler or its properties change.
        /// </summary>
        private void UpdatePickHandlerParameters()
        {
        }

        private ObservableCollection<InteractionParameter> _parameters = null;
        public ObservableCollection<InteractionParameter> PickHandlerParameters
        {
            get => null;
        }

        #region Properties
        public ICommand MoveCommand { get => null; set { } }
        public ICommand StretchCommand { get => null; set { } }
        public ICommand RotateCommand { get => null; set { } }
        public ICommand DimensionCommand { get => null; set { } }
        public ICommand AttachFeatureCommand { get => null; set { } }
        public ICommand FilletCommand { get => null; set { } }
        /// <summary>
        /// Each of these flags tells the view which tool is active so its button and parameters can
        /// be shown.
        /// </summary>
        public bool InDimensionPickHandler { get => true; }
        public bool InTransformPickHandler { get => true; }
        public bool InMovePickHandler { get => true; }
        public bool InRotatePickHandler { get => true; }
        public bool InAttachFeaturePickHandler { get => true; }
        public bool InFilletPickHandler { get => true; }
        public string PickHelp { get => null; }
        #endregion
    }
}
