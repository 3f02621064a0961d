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

        /// <summary>
        /// Registered as a dependency property so Value can take part in WPF binding; no change
        /// callback is attached, so a bound update does not by itself refresh the label.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ValueProperty =
            System.Windows.DependencyProperty.Register("Value", typeof(Measurement), typeof(LabelUnits2),
                new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));

        /// <summary>
        /// Private property wrapping the unitsMixin field, giving one access point for the unit
        /// logic.
        /// </summary>
        private UnitsMixin _unitsMixin
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public LabelUnits2()
        {
            InitializeComponent();
        }

        private void NotifyChanged(string propertyName)
        {
        }

        #region IUnitsMixinOwnerTemplate implementation

        public Measurement Value
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always true, matching LabelUnits, so unit choices are kept as user-forced.
        /// </summary>
        public bool UserForcedUnits
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Takes the role that Name plays in LabelUnits: it decides where the unit selection is
        /// stored, hence it should match the control name.
        /// </summary>
        [Category("Units definition")]
        [Description("Units selection persistance name (should be bound to control name)")]
        public String PersistenceName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        [Category("Units definition")]
        [Description("Units used for the internal value")]
        public UnitSelection InternalUnits
        {
            get
            {
                return default(UnitSelection);
            }
            set
            {
            }
        }

        [Category("Units definition")]
        [Description("Dimension/Area/Volume specification. not usually changed at runtime")]
        public Measurement.MeasurementType MeasurementType
        {
            get
            {
                return default(Measurement.MeasurementType);
            }
            set
            {
            }
        }

        [Category("Units definition")]
        [Description("Format string for the numeric portion of the displayed value")]
        [Localizable(true)]
        public string Format
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        [Category("Units definition")]
        [Description("Units used for the displayed value and for interpreting input values that don't specify units")]
        public UnitSelection DisplayUnits
        {
            get
            {
                return default(UnitSelection);
            }
            set
            {
            }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            get
            {
                return default(UnitSelection);
            }
            set
            {
            }
        }

        public UnitSelection DenominatorUnits
        {
            get
            {
                return default(UnitSelection);
            }
            set
            {
            }
        }

        public GarviZo.Measurement.MeasurementType DenominatorMeasurementType
        {
            get
            {
                return default(GarviZo.Measurement.MeasurementType);
            }
            set
            {
            }
        }

        /// <summary>
        /// Declared here because a WPF UserControl has no Text property; it mirrors the Windows
        /// Forms label interface.
        /// </summary>
        public string Text
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Uses System.Drawing.Color rather than a WPF brush, so callers written for the Windows
        /// Forms label can set it unchanged.
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                return default(System.Drawing.Color);
            }
            set
            {
            }
        }

        /// <summary>
        /// Hidden from designer serialization, so list contents are set only at runtime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Measurement> ListItems
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public int SelectedIndex
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this with no
        /// argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
        }

         /// <summary>
         /// The bool result tells the caller whether the value was stored and a change notice
         /// raised, so a setter can skip follow-up work when it returns false.
         /// </summary>
         protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            return true;
        }

        #endregion

		/// <summary>
		/// Handler for clicks on the inner Telerik label.
		/// </summary>
		void label_Click(object sender, System.Windows.RoutedEventArgs e)
		{
		}
    }
}
