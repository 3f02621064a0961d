/*
 * Shows the value of a UnitsMixin as the content of an inner label on a WPF user control, and
 * exposes the mixin's unit settings. The constructor builds the content first. It then creates the
 * mixin with this control as owner and hooks the mixin's PropertyChanged so that each change
 * rewrites Text from Value.DisplayString, or empty when Value is null. Only after that does it
 * initialize the mixin. A write to Value goes to the mixin, then to ValueProperty, then to this
 * control's PropertyChanged. BackColor converts between WPF brushes and System.Drawing colours,
 * and clicking the label asks the mixin to copy the value to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using GarviZo;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RenveNex
{
    /// <summary>
    /// Label control that remembers its own units.
    /// </summary>
    public partial class LabelUnits2 : UserControl, IUnitsMixinOwnerTemplate, INotifyPropertyChanged
    {
        private UnitsMixin unitsMixin;

        private List<Measurement> listItems = new List<Measurement>();

        private int selectedIndex = -1;

        /// <summary>
        /// Has no change callback. The Value getter reads the mixin and the setter writes both, so
        /// this property mirrors values set through Value.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ValueProperty =
            System.Windows.DependencyProperty.Register("Value", typeof(Measurement), typeof(LabelUnits2),
                new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));

        /// <summary>
        /// Private wrapper over the unitsMixin field. All members below go through it.
        /// </summary>
        private UnitsMixin _unitsMixin
        {
            get
            {
                return unitsMixin;
            }
            set
            {
                unitsMixin = value;
            }
        }

        public LabelUnits2()
        {
            InitializeComponent();
            // InitializeComponent has to run first so that label exists when the handler below
            // sets Text.
            _unitsMixin = new UnitsMixin(this);
            // The value the mixin shows is the label's text.
            _unitsMixin.PropertyChanged += (sender, e) => Text = _unitsMixin.Value == null ? string.Empty : _unitsMixin.Value.DisplayString;
            // The handler is attached before Initialize, so any PropertyChanged the mixin raises
            // while initializing already updates the label text.
            _unitsMixin.Initialize();
        }

        /// <summary>
        /// Passes an explicit name. The Value setter supplies nameof(Value), so CallerMemberName is
        /// not relied on.
        /// </summary>
        private void NotifyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #region IUnitsMixinOwnerTemplate implementation

        public Measurement Value
        {
            get
            {
                return _unitsMixin.Value;
            }
            set
            {
                // The mixin is updated first, so handlers of the dependency property or of
                // PropertyChanged already read the new value through the getter.
                _unitsMixin.Value = value;
                SetValue(ValueProperty, value);
                NotifyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Always true: this control reports its units as forced.
        /// </summary>
        public bool UserForcedUnits
        {
            get
            {
                return true;
            }
        }

        [Category("Units definition")]
        [Description("Units selection persistance name (should be bound to control name)")]
        public String PersistenceName
        {
            get
            {
                return _unitsMixin.Name;
            }
            set
            {
                _unitsMixin.Name = value;
            }
        }

        [Category("Units definition")]
        [Description("Units used for the internal value")]
        public UnitSelection InternalUnits
        {
            get
            {
                return _unitsMixin.InternalUnits;
            }
            set
            {
                _unitsMixin.InternalUnits = value;
            }
        }

        [Category("Units definition")]
        [Description("Dimension/Area/Volume specification. not usually changed at runtime")]
        public Measurement.MeasurementType MeasurementType
        {
            get
            {
                return _unitsMixin.MeasurementType;
            }
            set
            {
                _unitsMixin.MeasurementType = value;
            }
        }

        [Category("Units definition")]
        [Description("Format string for the numeric portion of the displayed value")]
        [Localizable(true)]
        public string Format
        {
            get
            {
                return _unitsMixin.Format;
            }
            set
            {
                _unitsMixin.Format = value;
            }
        }

        [Category("Units definition")]
        [Description("Units used for the displayed value and for interpreting input values that don't specify units")]
        public UnitSelection DisplayUnits
        {
            get
            {
                return _unitsMixin.DisplayUnits;
            }
            set
            {
                _unitsMixin.DisplayUnits = value;
            }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            get
            {
                return _unitsMixin.DenominatorDisplayUnits;
            }
            set
            {
                _unitsMixin.DenominatorDisplayUnits = value;
            }
        }

        public UnitSelection DenominatorUnits
        {
            get
            {
                return _unitsMixin.DenominatorUnits;
            }
            set
            {
                _unitsMixin.DenominatorUnits = value;
            }
        }

        public GarviZo.Measurement.MeasurementType DenominatorMeasurementType
        {
            get
            {
                return _unitsMixin.DenominatorMeasurementType;
            }
            set
            {
                _unitsMixin.DenominatorMeasurementType = value;
            }
        }

        public string Text
        {
            get
            {
                // Reads the content back with as string, so content that is not a string yields
                // null.
                return label.Content as string;
            }
            set
            {
                label.Content = value;
            }
        }

        public System.Drawing.Color BackColor
        {
            get
            {
                // When Background is not a SolidColorBrush, for example null or a gradient, the
                // getter returns Color.Empty. Otherwise each ARGB channel is copied as is, so
                // (255, 10, 20, 30) round-trips unchanged.
                System.Windows.Media.SolidColorBrush brush = Background as System.Windows.Media.SolidColorBrush;
                return brush == null ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            }
            set
            {
                // Each set creates a new brush and then passes the System.Drawing colour on to the
                // mixin.
                Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
                _unitsMixin.OnBackColorChanged(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Measurement> ListItems
        {
            get
            {
                return listItems;
            }
            set
            {
                listItems = value;
            }
        }

        /// <summary>
        /// Stored as given, with no range check against ListItems.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                selectedIndex = value;
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no name is passed, CallerMemberName fills in the name of the calling member.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

         /// <summary>
         /// Returns false and raises nothing when object.Equals finds the values equal. Otherwise
         /// it stores the value, raises PropertyChanged for propertyName and returns true.
         /// </summary>
         protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            if (Equals(storage, value))
                return false;
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion

		/// <summary>
		/// Handler for clicks on the inner Telerik label: the value goes to the clipboard.
		/// </summary>
		void label_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// The routed event args are not inspected, and all of the copying is left to the
			// mixin.
			_unitsMixin.CopyValueToClipboard();
		}
    }
}
