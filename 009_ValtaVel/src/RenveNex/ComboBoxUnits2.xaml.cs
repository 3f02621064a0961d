/*
 * A WPF UserControl around an inner combobox whose Value dependency property is kept in step with
 * a UnitsMixin. A change to the property, such as one from a binding, goes to the mixin in
 * OnPropertyChanged. A change inside the mixin comes back through OnUnitsValueChanged, which sets
 * the property with SetCurrentValue, posts a PropertyChanged for "Text" and raises ValueChanged.
 * Once ListItems is assigned, picking an entry in the combobox maps its index back to ListItems
 * and makes that item the Value. FillItems lists only the items whose units compare with a given
 * measurement and selects the one equal to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ComponentModel;

using GarviZo;
using GarviZo.Unit;
using ValtaVel;
using PelleVio;

namespace RenveNex
{
    /// <summary>
    /// Interaction logic for ComboBoxUnits2.xaml
    /// </summary>
    public partial class ComboBoxUnits2 : UserControl, IUnitsMixinOwnerTemplate, INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor, or by the Value setter if missing; every units property
        /// reads and writes through it.
        /// </summary>
        public UnitsMixin unitsSupport;

        /// <summary>
        /// Binds two-way by default and pushes to the source on every change. The default built by
        /// UnitsExtensions.dimension is one instance, shared by every control that never sets
        /// Value.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(Measurement),
            typeof(ComboBoxUnits2),
            new FrameworkPropertyMetadata()
            {
                BindsTwoWayByDefault = true,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                DefaultValue = UnitsExtensions.dimension(UnitsExtensions.mm(0))
            });

        public event EventHandler ValueChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        // this is the method that will be called by the INotifyPropertyChanged implementer
        // to notify the Window that some property value has changed
        private void OnPropertyChanged(string propertyName)
        {
            // check to see if the Window is subscribed to the event
            if (this.PropertyChanged != null)
            {
                // call the window's event handler and pass it the event data
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // used to store the configurable items that can populate the drop-down
        private List<Measurement> _listItems;

        /// <summary>
        /// InitializeComponent runs first so that combobox exists before anything touches it.
        /// </summary>
        public ComboBoxUnits2()
        {
            // Initialize the XAML to create the actual widget
            this.InitializeComponent();

            // Set up event handlers
            unitsSupport = new UnitsMixin(this);
            unitsSupport.ValueChanged += this.OnUnitsValueChanged;
        }

        /// <summary>
        /// Every change to the Value dependency property (a binding's included) goes to
        /// unitsSupport and raises ValueChanged for WinForms-style listeners.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                // The reference check skips writing back when the mixin already holds the same
                // object, as it does when the change came from SetCurrentValue in
                // OnUnitsValueChanged.
                if (unitsSupport != null && !ReferenceEquals(unitsSupport.Value, e.NewValue))
                    unitsSupport.Value = (Measurement)e.NewValue;
                EventHandler valueChangedDelegate = this.ValueChanged;
                if (valueChangedDelegate != null)
                    valueChangedDelegate(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// The inner combobox's live item collection, not a copy.
        /// </summary>
        public ItemCollection Items
        {
            get { return this.combobox.Items; }
        }

        public string NewValue
        {
            // The raw text shown in the combobox, whether typed or selected, with no units
            // parsing.
            get { return this.combobox.Text; }
            set
            {
                this.combobox.Text = value;
            }
        }

        // derived from the Measurement value
        public Measurement Value
        {
            // A clone of the mixin's value, or null. This CLR property reads and writes the mixin
            // rather than ValueProperty, so the dependency property follows only when the mixin
            // raises ValueChanged.
            get
            {
                if (unitsSupport == null || unitsSupport.Value == null)
                    return null;
                return (Measurement)unitsSupport.Value.Clone();
            }
            set
            {
                if (unitsSupport == null)
                {
                    unitsSupport = new UnitsMixin(this);
                    unitsSupport.ValueChanged += this.OnUnitsValueChanged;
                }
                unitsSupport.Value = value;
            }
        }

        public int SelectedIndex
        {
            get { return this.combobox.SelectedIndex; }
            // Setting this changes the combobox selection, which reaches OnComboSelectionChanged
            // once ListItems has been assigned.
            set { this.combobox.SelectedIndex = value;  }
        }

        public bool UserForcedUnits { get { return true; } }

        [Description("Units selection persistance name (should be bound to control name)"), Category("Units definition")]
        public string PersistenceName
        {
            // Another name for the control's Name.
            get { return this.Name; }
            set { this.Name = value; }
        }

        // Properties that pass straight through to the unitsSupport member
        [Description("Units used for the internal value"), Category("Units definition")]
        public UnitSelection InternalUnits
        {
            get { return unitsSupport != null ? unitsSupport.InternalUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.InternalUnits = value; }
        }

        [Description("Dimension/Area/Volume specification. not usually changed at runtime"), Category("Units definition")]
        public Measurement.MeasurementType MeasurementType
        {
            get { return unitsSupport != null ? unitsSupport.MeasurementType : Measurement.MeasurementType.Unknown; }
            set { if (unitsSupport != null) unitsSupport.MeasurementType = value; }
        }

        [Description("Format string for the numeric portion of the displayed value"), Category("Units definition"), Localizable(true)]
        public string Format
        {
            get { return unitsSupport != null ? unitsSupport.Format : ""; }
            set { if (unitsSupport != null) unitsSupport.Format = value; }
        }

        [Description("Units used for the displayed value and for interpreting input values that don't specify units"), Category("Units definition")]
        public UnitSelection DisplayUnits
        {
            get { return unitsSupport != null ? unitsSupport.DisplayUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.DisplayUnits = value; }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            get { return unitsSupport != null ? unitsSupport.DenominatorDisplayUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.DenominatorDisplayUnits = value; }
        }

        public UnitSelection DenominatorUnits
        {
            get { return unitsSupport != null ? unitsSupport.DenominatorUnits : UnitSelection.Unsupported; }
            set { if (unitsSupport != null) unitsSupport.DenominatorUnits = value; }
        }

        public Measurement.MeasurementType DenominatorMeasurementType
        {
            get { return unitsSupport != null ? unitsSupport.DenominatorMeasurementType : Measurement.MeasurementType.Unknown; }
            set { if (unitsSupport != null) unitsSupport.DenominatorMeasurementType = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Measurement> ListItems
        {
            get
            {
                return _listItems;
            }
            set
            {
                _listItems = value;
                // Selection tracking begins only once ListItems has been assigned.
                this.combobox.SelectionChanged += new SelectionChangedEventHandler(this.OnComboSelectionChanged);
            }
        }

        void OnComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = this.combobox.SelectedIndex;
            // The combo lists, in their order, only the ListItems whose units compare with the value
            // (see FillItems), so its index counts those alone.
            List<Measurement> listed = this.ListItems.Where(item => Measurement.AreUnitsComparable(item, this.Value)).ToList();
            // For example, if only ListItems[0] and ListItems[2] are comparable, index 1 selects
            // ListItems[2]. An index of -1 after the list is cleared, or one past the filtered
            // list, leaves Value as it is.
            if (index >= 0 && index < listed.Count)
                this.Value = listed[index];
        }

        void OnUnitsValueChanged(object sender, EventArgs args)
        {
            // issue a events - one for the WPF world, one for the winforms world; the Value
            // dependency property takes the new value, so a binding's source follows it
            SetCurrentValue(ValueProperty, unitsSupport.Value);
            // The Text notification is handed to MoreComplete.Instance.Post rather than raised
            // inline; ValueChanged is passed on with the mixin's sender and args.
            if (PropertyChanged != null)
                MoreComplete.Instance.Post((state) => PropertyChanged(this, new PropertyChangedEventArgs("Text")), null);
            if (ValueChanged != null)
                this.ValueChanged(sender,args);
        }

        /// <summary>
        /// Clears and refills the combobox with the ToString form of each comparable item; when
        /// several items equal m, the last one ends up selected.
        /// </summary>
        void FillItems(Measurement m)
        {
            try
            {
                // BeginInit and EndInit bracket the refill inside try/finally, so both end calls
                // run even if a comparison throws.
                this.BeginInit();
                this.combobox.BeginInit();
                this.combobox.Items.Clear();
                for (int i = 0; i < this.ListItems.Count; i++)
                    if(Measurement.AreUnitsComparable(this.ListItems[i],m))
                    {
                      this.combobox.Items.Add(this.ListItems[i].ToString());
                      if (this.ListItems[i].Equals(m))
                        this.combobox.SelectedIndex = this.combobox.Items.Count - 1;
                    }
            }
            finally
            {
                this.combobox.EndInit();
                this.EndInit();
            }
        } 

        /// <summary>
        /// Converts between System.Drawing colors and a WPF brush on the inner combobox.
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                SolidColorBrush brush = this.combobox.Background as SolidColorBrush;
                // A background that is missing or is not a solid brush reads as Color.Empty.
                if (brush == null)
                    return System.Drawing.Color.Empty;
                System.Windows.Media.Color color = brush.Color;
                return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
            }
            set 
            {
                // Always sets a new solid brush; the channel values carry over, but a named
                // System.Drawing color reads back as a plain ARGB color.
                this.combobox.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }
    }
}
