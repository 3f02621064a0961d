/*
 * Holds a dimension put to the user together with the user's answer, as one bindable object that a
 * model can show. The pick handlers here construct it with a Dimension, themselves as parent and
 * readOnly true, then add it to the model. They either replace RequestDimension as the pointer
 * moves or, as the dimension tool does, listen for ResponseDimension changing and copy it into
 * RequestDimension.Value. Every property raises PropertyChanged through SetProperty.
 */
using GarviZo;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MeldaRen
{
    public class InputRequest : BindableBase
    {
        private List<string> _requestChoices;

        private Dimension _requestDimension;

        private string _responseChoice;

        private Measurement _responseDimension;

        /// <summary>
        /// The object that made the request; the handlers pass themselves, so a request can be
        /// traced back to its tool.
        /// </summary>
        private object _parent;

        private bool _readOnly;

        private GarviZo.Unit.Degree _rotation;

        public List<string> RequestChoices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _requestChoices; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _requestChoices, value); }
        }

        public Dimension RequestDimension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _requestDimension; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _requestDimension, value); }
        }

        public string ResponseChoice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _responseChoice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _responseChoice, value); }
        }

        public Measurement ResponseDimension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _responseDimension; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _responseDimension, value); }
        }

        public object Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _parent; }
            // Parent and ReadOnly have private setters, so only the constructor fixes them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { SetProperty(ref _parent, value); }
        }

        public bool ReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _readOnly; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { SetProperty(ref _readOnly, value); }
        }

        public GarviZo.Unit.Degree Rotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rotation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProperty(ref _rotation, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InputRequest(Dimension requestDimension, object parent, bool readOnly = false)
        {
            // The fields are written directly rather than through SetProperty, so no
            // PropertyChanged is raised during construction. Choices, responses and rotation stay
            // at their defaults.
            _requestDimension = requestDimension;
            _parent = parent;
            _readOnly = readOnly;
        }
    }
}
