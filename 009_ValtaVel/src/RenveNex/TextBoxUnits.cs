/*
 * Edits a measurement with units in a text box by handing almost every units property to a
 * UnitsMixin that the constructor creates with this box as its owner. The constructor makes the
 * mixin first, forwards the mixin's ValueChanged as this box's ValueChanged, and turns off Return
 * and Tab acceptance. It then runs InitializeComponent, which reads the mixin to seed colours and
 * wires the focus and click handlers. Enter, Leave and LostFocus all call
 * TextBoxUnits_Update_NonVirtual. ListItems and SelectedIndex keep their state in a
 * TextBoxUnitsListBoxBag stored in Tag, and a foreground colour set while focused is kept apart
 * from the displayed one.
 */
using System;
using System.Windows.Forms;
using GarviZo;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;

namespace RenveNex
{
    [System.Diagnostics.DebuggerDisplay("Display: {Value.DisplayString} / {Value.DisplayStringUnformatted} : Actual:{Value.ToString()}, Bound:{DataBindings[\"Value\"] != null}")]
    public partial class TextBoxUnits : System.Windows.Forms.TextBox, IUnitsMixinOwnerTemplate, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Reads unitsSupport, so it must run after the mixin exists. Both colours come from the
        /// mixin given Color.Empty. The ForeColor assignment goes through the override below, so it
        /// lands in foreColorFocused if the box already has focus.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Enter += new System.EventHandler(this.TextBoxUnits_Enter);
            this.Leave += new System.EventHandler(this.TextBoxUnits_Leave);
            if (this.DataBindings["Value"] == null && !this.UserForcedUnits)
                this.Value = this.unitsSupport.Value;
            this.BackColor = unitsSupport.GetUserBackColor(Color.Empty);
            this.ForeColor = unitsSupport.GetUserForeColor(Color.Empty);
            this.LostFocus += new EventHandler(this.TextBoxUnits_LostFocus);
            this.MouseClick += new MouseEventHandler(this.TextBoxUnits_MouseClick);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Holds the units, value, format and validity rules behind the pass-through properties; it
        /// is protected so subclasses can reach it.
        /// </summary>
        protected UnitsMixin unitsSupport;

        /// <summary>
        /// Raised with this box as sender whenever the mixin raises its own ValueChanged.
        /// </summary>
        public event EventHandler ValueChanged;

        private Color backColorFocused;

        /// <summary>
        /// Backs FocusedForegroundColor, and also takes any foreground colour set through ForeColor
        /// or SetForeColor while the box has focus.
        /// </summary>
        private Color foreColorFocused;

        private bool userForcedUnits;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TextBoxUnits()
        {
            // The mixin receives this box itself, and must exist before InitializeComponent or any
            // property touches unitsSupport.
            this.unitsSupport = new UnitsMixin(this);
            // A value the mixin takes is this box's new value.
            this.unitsSupport.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, e);
            // With both off, Tab moves focus to the next control, raising Leave and LostFocus,
            // instead of being typed into the box.
            this.AcceptsReturn = false;
            this.AcceptsTab = false;
            this.InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Has no setter and returns true in every case.
        /// </summary>
        public bool UserForcedUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reads and writes go to the mixin. A write stores the new units in the mixin before
        /// ConvertTo runs on the mixin's current Value with those units.
        /// </summary>
        [System.ComponentModel.Category("Units definition")]
        [System.ComponentModel.Description("Units used for the internal value")]
        public UnitSelection InternalUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.InternalUnits;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.InternalUnits = value;
                this.unitsSupport.Value.ConvertTo(value);
            }
        }

        /// <summary>
        /// Setting also resets DenominatorMeasurementType to the default that
        /// Measurement.MeasurementTypeToDefaultDenominatorType gives for the new type, so a custom
        /// denominator type must be set after this. The setter then repaints with Refresh.
        /// </summary>
        [System.ComponentModel.Category("Units definition")]
        [System.ComponentModel.Description("Dimension/Area/Volume specification. not usually changed at runtime")]
        public Measurement.MeasurementType MeasurementType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.MeasurementType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.MeasurementType = value;
                this.unitsSupport.DenominatorMeasurementType = Measurement.MeasurementTypeToDefaultDenominatorType(value);
                this.Refresh();
            }
        }

        /// <summary>
        /// Pass-through to the mixin with no repaint, unlike DenominatorMeasurementType.
        /// </summary>
        public UnitSelection DenominatorDisplayUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.DenominatorDisplayUnits;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.DenominatorDisplayUnits = value;
            }
        }


        public UnitSelection DenominatorUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.DenominatorUnits;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.DenominatorUnits = value;
            }
        }

        /// <summary>
        /// Overwritten whenever MeasurementType is set; setting it directly also calls Refresh.
        /// </summary>
        public Measurement.MeasurementType DenominatorMeasurementType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.DenominatorMeasurementType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.DenominatorMeasurementType = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Passed straight to the mixin; marked Localizable so a designer can keep a value for each
        /// culture.
        /// </summary>
        [System.ComponentModel.Description("Format string for the numeric portion of the displayed value")]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("Units definition")]
        public string Format
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.Format;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.Format = value;
            }
        }

        /// <summary>
        /// Pass-through; no conversion or repaint happens here.
        /// </summary>
        [System.ComponentModel.Category("Units definition")]
        [System.ComponentModel.Description("Units used for the displayed value and for interpreting input values that don't specify units")]
        public UnitSelection DisplayUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.DisplayUnits;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.DisplayUnits = value;
            }
        }

        /// <summary>
        /// Stored only in the mixin; marked bindable two-way so a data binding can read and write
        /// it.
        /// </summary>
        [System.ComponentModel.Bindable(BindableSupport.Yes, BindingDirection.TwoWay)]
        [System.ComponentModel.Category("Units definition")]
        [System.ComponentModel.Description("Allows empty text box to show a valid background color.  Otherwise entering the text box and leaving will use the invalid background color")]
        public bool EmptyIsValid
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.EmptyIsValid;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.EmptyIsValid = value;
            }
        }

        /// <summary>
        /// Pass-through to the mixin's Value and bindable two-way. Hidden keeps the designer from
        /// writing it into generated code, so its starting value comes from the mixin at run time.
        /// </summary>
        [System.ComponentModel.Bindable(BindableSupport.Yes, BindingDirection.TwoWay)]
        [System.ComponentModel.Category("Units definition")]
        [System.ComponentModel.Description("Default value")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public Measurement Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.unitsSupport.Value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.unitsSupport.Value = value;
            }
        }

        /// <summary>
        /// Declared without new, so it hides Control.Name; it forwards to base.Name and only adds
        /// the category and description attributes.
        /// </summary>
        [System.ComponentModel.Category("Units definition")]
        [System.ComponentModel.Description("Normal control name, also used to define storage location for forced units")]
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.Name;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                base.Name = value;
            }
        }

        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("Color of the background when control has focus, as an alternate to the parent background color")]
        public Color FocusedBackgroundColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.backColorFocused;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.backColorFocused = value;
            }
        }

        /// <summary>
        /// The getter returns foreColorFocused, so it also shows a colour set through ForeColor or
        /// SetForeColor while focused.
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("Color of the foreground when control has focus, as an alternate to the parent foreground color")]
        public Color FocusedForegroundColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.foreColorFocused;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.foreColorFocused = value;
            }
        }

        /// <summary>
        /// While focused, a write goes to foreColorFocused and both the shown colour and the
        /// getter's result stay unchanged; otherwise it sets the base colour. For example, setting
        /// Red while the box has focus leaves ForeColor returning the old colour.
        /// </summary>
        public override Color ForeColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.ForeColor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.Focused)
                    this.foreColorFocused = value;
                else
                    base.ForeColor = value;
            }
        }

        /// <summary>
        /// State lives in a TextBoxUnitsListBoxBag kept in Tag, after a ListItemSafe check. When
        /// that check fails, the getter hands back a new empty list, so items added to it are lost.
        /// The setter then builds a fresh bag and puts it in Tag, replacing whatever Tag held.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public List<Measurement> ListItems
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (!ListItemSafe())
                    return new List<Measurement>();
                TextBoxUnitsListBoxBag units = (TextBoxUnitsListBoxBag)this.Tag;
                return units.ListItems;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                TextBoxUnitsListBoxBag units;
                if (!ListItemSafe())
                    units = new TextBoxUnitsListBoxBag();
                else
                    units = (TextBoxUnitsListBoxBag)this.Tag;
                units.ListItems = value;
                this.Tag = units;
            }
        }

        /// <summary>
        /// Uses the same Tag bag as ListItems; it returns -1 when the ListItemSafe check fails, and
        /// setting it then puts a new bag in Tag.
        /// </summary>
        public int SelectedIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (!ListItemSafe())
                    return -1;
                TextBoxUnitsListBoxBag units = (TextBoxUnitsListBoxBag)this.Tag;
                return units.SelectedIndex;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                TextBoxUnitsListBoxBag units;
                if (!ListItemSafe())
                    units = new TextBoxUnitsListBoxBag();
                else
                    units = (TextBoxUnitsListBoxBag)this.Tag;
                units.SelectedIndex = value;
                this.Tag = units;
            }
        }

        /// <summary>
        /// Same rule as the ForeColor setter: while focused, the colour is only stored in
        /// foreColorFocused.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetForeColor(Color color)
        {
            if (Focused)
                foreColorFocused = color;
            else
                base.ForeColor = color;
        }

        /// <summary>
        /// Enter, Leave and LostFocus all refresh through TextBoxUnits_Update_NonVirtual; leaving
        /// focus usually fires both Leave and LostFocus, so the update can run twice on exit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBoxUnits_Enter(object sender, EventArgs e)
        {
            TextBoxUnits_Update_NonVirtual();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBoxUnits_MouseClick(object sender, EventArgs e)
        {
            // Puts the caret after the last character with nothing selected, wherever the click
            // landed: for the text "12 mm" the caret goes to position 5.
            this.SelectionStart = this.Text.Length;
            this.SelectionLength = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBoxUnits_Leave(object sender, EventArgs e)
        {
            TextBoxUnits_Update_NonVirtual();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBoxUnits_LostFocus(object sender, EventArgs e)
        {
            TextBoxUnits_Update_NonVirtual();
        }

        /// <summary>
        /// Raised through NotifyPropertyChanged with the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the call does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
