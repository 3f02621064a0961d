using GarviZo;
using GarviZo.Unit;
using Prism.Mvvm;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using TextBox = System.Windows.Controls.TextBox;

namespace RenveNex
{
    public class TextBoxUnits2 : System.Windows.Controls.UserControl, IUnitsMixinOwnerTemplate, INotifyPropertyChanged, IComponentConnector
    {
        private UnitsMixin unitsMixin;

        private EventHandler ValueChangedEvent;

        private PropertyChangedEventHandler PropertyChangedEvent;

        private CornerRadius _CornerRadius = new CornerRadius(0.0);

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextBoxUnits2), new PropertyMetadata(false));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(Measurement), typeof(TextBoxUnits2), new FrameworkPropertyMetadata
        {
            BindsTwoWayByDefault = true,
            DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            DefaultValue = UnitsExtensions.dimension(UnitsExtensions.mm(0)),
            PropertyChangedCallback = ValuePropertyChanged
        });

        private List<Measurement> listItems = new List<Measurement>();

        private int selectedIndex = -1;

        internal TextBox textbox;

        private bool _contentLoaded;

        public event EventHandler ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                ValueChangedEvent += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                ValueChangedEvent -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextBoxUnits2()
        {
            InitializeComponent();
            unitsMixin = new UnitsMixin(this);
            // A value the mixin takes becomes this control's Value; the value it shows goes into the box.
            unitsMixin.ValueChanged += (sender, e) =>
            {
                SetValue(ValueProperty, unitsMixin.Value);
                ValueChangedEvent?.Invoke(this, EventArgs.Empty);
            };
            unitsMixin.PropertyChanged += (sender, e) => textbox.Text = unitsMixin.UnformattedDisplayValue;
            unitsMixin.Initialize();
            GotFocus += (sender, e) => TextBoxUnits_GotFocus();
        }

        /// <summary>
        /// On entry the box shows the value with its units, to be edited.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBoxUnits_GotFocus()
        {
            textbox.Text = unitsMixin.UnformattedDisplayValue;
            textbox.SelectAll();
        }

        /// <summary>
        /// A value set through the property (or a binding) goes to the mixin, which shows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBoxUnits2 box = (TextBoxUnits2)d;
            if (box.unitsMixin == null || ReferenceEquals(box.unitsMixin.Value, e.NewValue))
                return;
            box.unitsMixin.Value = (Measurement)e.NewValue;
            box.OnPropertyChanged(nameof(Value));
            box.ValueChangedEvent?.Invoke(box, EventArgs.Empty);
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEvent += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEvent -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEvent?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string NewValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.UnformattedDisplayValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.Value = unitsMixin.GetDisplayedCalculatedValue(value);
                OnPropertyChanged(nameof(NewValue));
            }
        }

        /// <summary>
        /// CornerRadius of TextBox container
        /// </summary>
        public CornerRadius CornerRadius
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _CornerRadius;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _CornerRadius = value;
                OnPropertyChanged(nameof(CornerRadius));
            }
        }

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(IsReadOnlyProperty, value);
                textbox.IsReadOnly = value;
            }
        }

        public Measurement Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Measurement)GetValue(ValueProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBox_TextChanged(object sender, RoutedEventArgs e)
        {
            // Parse textbox contents into Value
            unitsMixin.UpdateSource(false);

        }

        public string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return textbox.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                textbox.Text = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBoxUnits_TextChanged(object sender, EventArgs e)
        {
            unitsMixin.UpdateTarget(false);
        }

        [Category("Units definition")]
        [Description("Units used for the displayed value and for interpreting input values that don't specify units")]
        public UnitSelection DisplayUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.DisplayUnits;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.DisplayUnits = value;
            }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.DenominatorDisplayUnits;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.DenominatorDisplayUnits = value;
            }
        }

        public UnitSelection DenominatorUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.DenominatorUnits;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.DenominatorUnits = value;
            }
        }

        public Measurement.MeasurementType DenominatorMeasurementType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.DenominatorMeasurementType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.DenominatorMeasurementType = value;
            }
        }

        public bool UserForcedUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.UserForcedUnits;
            }
        }

        [Category("Units definition")]
        [Description("Units used for the internal value")]
        public UnitSelection InternalUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.InternalUnits;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.InternalUnits = value;
            }
        }

        [Category("Units definition")]
        [Description("Dimension/Area/Volume specification. not usually changed at runtime")]
        public Measurement.MeasurementType MeasurementType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.MeasurementType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.MeasurementType = value;
            }
        }

        [Category("Units definition")]
        [Localizable(true)]
        [Description("Format string for the numeric portion of the displayed value")]
        public string Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return unitsMixin.Format;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                unitsMixin.Format = value;
            }
        }

        public Color BackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                System.Windows.Media.SolidColorBrush brush = Background as System.Windows.Media.SolidColorBrush;
                return brush == null ? Color.Empty : Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
                unitsMixin.OnBackColorChanged(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Measurement> ListItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listItems;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listItems = value;
            }
        }

        /// <summary>
        /// Selected Index of ListItems
        /// </summary>
        public int SelectedIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return selectedIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                selectedIndex = value;
            }
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            // Change index
            // Get new index
            int newSelectedIndex = SelectedIndex > ListItems.Count - 2 ? 0 : SelectedIndex + 1;
            if (newSelectedIndex < 0)
                newSelectedIndex = ListItems.Count - 1;
            // Set new Value
            Value = ListItems[newSelectedIndex];
            SelectedIndex = newSelectedIndex;
        }

        private void DownButton_Click(object sender, MouseButtonEventArgs e)
        {
            // Chane index
            // Get new index
            int newSelectedIndex = SelectedIndex <= 0 ? ListItems.Count - 1 : SelectedIndex - 1;
            if (newSelectedIndex < 0)
                newSelectedIndex = ListItems.Count - 1;
            // Set new Value
            Value = ListItems[newSelectedIndex];
            SelectedIndex = newSelectedIndex;
        }
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            // There is no markup for this control: its one text box is made here.
            if (_contentLoaded)
                return;
            ((IComponentConnector)this).Connect(1, new TextBox());
            Content = textbox;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                textbox = (TextBox)target;
                textbox.TextChanged += textBox_TextChanged;
                // What was typed is kept when the box is left; text that does not parse shows the
                // kept value again.
                textbox.LostFocus += (sender, e) =>
                {
                    try
                    {
                        NewValue = textbox.Text;
                    }
                    catch (Exception)
                    {
                        unitsMixin.UpdateTarget(false);
                    }
                };
            }
            _contentLoaded = true;
        }
    }
}
