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
            DefaultValue = UnitsExtensions.dimension(UnitsExtensions.mm(0))
        });

        internal TextBox textbox;

        private bool _contentLoaded;

        public event EventHandler ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextBoxUnits2()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBoxUnits_GotFocus()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string propertyName)
        {
        }

        public string NewValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
                return default(CornerRadius);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Measurement Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
                return default(UnitSelection);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(UnitSelection);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public UnitSelection DenominatorUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(UnitSelection);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Measurement.MeasurementType DenominatorMeasurementType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Measurement.MeasurementType);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool UserForcedUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        [Category("Units definition")]
        [Description("Units used for the internal value")]
        public UnitSelection InternalUnits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(UnitSelection);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [Category("Units definition")]
        [Description("Dimension/Area/Volume specification. not usually changed at runtime")]
        public Measurement.MeasurementType MeasurementType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Measurement.MeasurementType);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Color BackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Measurement> ListItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }
}
