/*
 * Adds unit-aware measurement editing to either a Windows Forms Control or a WPF UserControl,
 * keeping a Measurement and the control's displayed text in step. A constructor records the
 * control, and the Forms one also builds and installs a ContextMenuStrip; Initialize must then be
 * called to hook focus, key and load events, and for WPF it builds a ContextMenu and makes the
 * mixin the control's DataContext. Text becomes the value through UpdateValueFromText (on Enter,
 * focus loss or UpdateSource). The value becomes text through UpdateTextFromValue, which sets
 * Forms text directly or raises PropertyChanged for "Value" so WPF bindings refresh. Two static
 * dictionaries keyed by control Name are shared by every instance: forced display units, and
 * remembered values that feed the default-value menu items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Media;
using Newtonsoft.Json;
using GarviZo;
using GarviZo.Unit;
using PelleVio;
using Color = System.Drawing.Color;
using ContextMenu = System.Windows.Controls.ContextMenu;
using ContextMenuEventArgs = System.Windows.Controls.ContextMenuEventArgs;
using Control = System.Windows.Forms.Control;
using MenuItem = System.Windows.Controls.MenuItem;
using Separator = System.Windows.Controls.Separator;
using Size = System.Drawing.Size;
using UserControl = System.Windows.Controls.UserControl;

namespace RenveNex
{
    /// <summary>
    /// Each constructor sets one of attachedControl and attachedControlWPF and leaves the other
    /// null, and most members branch on which one is non-null to choose the Forms or WPF path.
    /// </summary>
    public class UnitsMixin : IDisposable, IUnitsAware, INotifyPropertyChanged
    {
        #region -- INotifyPropertyChanged --

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compares with object.Equals, so assigning a value equal to the stored one returns false
        /// and raises no notification; otherwise it stores the value and raises PropertyChanged
        /// under the caller's member name, which CallerMemberName supplies.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (Equals( value, storage )) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Raises the NotifyPropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Reading the event into a local once means the null check and the call use the same
            // delegate instance even if handlers are removed in between.
            PropertyChangedEventHandler handlers = PropertyChanged;
            handlers?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region -- Working Variables --

        private readonly Control                    attachedControl;
        private readonly UserControl                attachedControlWPF;
        private          bool                       m_DoNotUpdateOnValueChange;
        /// <summary>
        /// Read only through ForcingUnitDisplay and combined with UserForcedUnits in
        /// UnitsAreForced.
        /// </summary>
        private          bool                       m_ForcingUnitDisplay;
        /// <summary>
        /// Decides in GetDisplayedCalculatedValue whether text that makes Measurement throw
        /// ArgumentNullException becomes a zero value instead of an exception; both initialisation
        /// paths reset it to false.
        /// </summary>
        private          bool                       m_EmptyIsValid;
        /// <summary>
        /// Created only by the Forms constructor and passed to the ContextMenuStrip constructor, so
        /// disposing it in Dispose(bool) also disposes the strip; on the WPF path it stays null.
        /// </summary>
        private          IContainer                 components;
        private          ContextMenuStrip           _uiContextMenuStrip;
        private          ToolStripMenuItem          insertCurrentValueToolStripMenuItem;
        private          ToolStripMenuItem          insertAverageToolStripMenuItem;
        private          ToolStripMenuItem          insertMedianToolStripMenuItem;
        private          ToolStripMenuItem          bringExistingValueToForegroundToolStripMenuItem;
        private          ToolStripMenuItem          deleteSelectedValueToolStripMenuItem;
        private          ToolStripMenuItem          resetTotalsToZeroMenuItem;
        private          ToolStripMenuItem          setToDefaultValueToolStripMenuItem;
        /// <summary>
        /// Its Tag holds the UnitSelection currently forced for this control, written by
        /// UpdateContextMenu and SetForcedDisplayUnits; its drop-down items carry UnitSelection
        /// tags read by OnForcedUnitMenuItemClick.
        /// </summary>
        private          ToolStripMenuItem          runtimeForcedDisplayUnits;
        private          ToolStripSeparator         toolStripSeparator1;
        private          ToolStripSeparator         toolStripSeparator2;
        private          MenuItem                   wpfInsertCurrentValueMenuItem;
        private          MenuItem                   wpfInsertAverageMenuItem;
        private          MenuItem                   wpfInsertMedianMenuItem;
        private          MenuItem                   wpfBringExistingValueToForegroundMenuItem;
        private          MenuItem                   wpfDeleteSelectedValueMenuItem;
        private          MenuItem                   wpfResetTotalsToZeroMenuItem;
        private          Separator                  m_Separator;
        private          MenuItem                   wpfSetToDefaultValueMenuItem;
        private          ContextMenu                m_ContextMenu;
        /// <summary>
        /// The committed measurement; null means no value, which renders as empty text on Forms and
        /// makes the value-dependent menu items disabled.
        /// </summary>
        private          Measurement                m_Value;
        /// <summary>
        /// True while a context menu is open; OnLostFocus returns early while it is set so focus
        /// moving to the menu does not commit.
        /// </summary>
        private          bool                       processingContextMenu;
        private          Color                      previousBackground     = Color.Empty;
        /// <summary>
        /// Set to true only when SetValueFromSample receives null; the Value setter, a non-null
        /// sample, SetForcedDisplayUnits and OnLostFocus all reset it to false.
        /// </summary>
        private          bool                       suppressCellEditorValueChangedUntilLostFocus;
        /// <summary>
        /// Internal unit selection; the Value setter copies it from the re-parsed measurement, and
        /// InternalUnits re-renders when it changes.
        /// </summary>
        private          UnitSelection              units;
        private          UnitSelection              m_DenominatorUnits;
        /// <summary>
        /// Becomes true in SetForcedDisplayUnits and false in ClearForcedDisplayUnits;
        /// UnitsAreForced reads it.
        /// </summary>
        private          bool                       m_UserForcedUnits;
        /// <summary>
        /// Null until the Format getter first resolves a format and caches it here.
        /// </summary>
        private          string                     m_Format;
        /// <summary>
        /// Captured from UnformattedDisplayValue when the WPF context menu opens.
        /// </summary>
        private          string                     originalText;
        /// <summary>
        /// Static and lazily created by ForcedUnitsConfig; keys are control Names, plus Name +
        /// "_Denominator" for denominator units, so two controls with the same Name share one
        /// entry. SaveForcedUnits writes it out as JSON.
        /// </summary>
        private          static SerializableDictionary<string, UnitSelection> s_ForcedDisplayUnits;
        /// <summary>
        /// Static remembered measurements per control Name; the entry at index 0 is what
        /// GetDefaultValue returns and where UpdateListOrder moves the current value.
        /// </summary>
        private          static SerializableDictionary<string, List<Measurement>> s_DefaultValues;
        private          static string               s_DefaultFormat;
        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private          bool                       disposed;

        #endregion

        #region -- Delegates --

        public delegate void ValueChangedHandler( object sender, EventArgs e );

        #endregion

        #region -- Events --

        /// <summary>
        /// Raised by every UpdateValueFromText run, including runs where parsing fails and the
        /// value becomes null.
        /// </summary>
        public event ValueChangedHandler ValueChanged;

        #endregion

        #region -- Flags --

        /// <summary>
        /// Gets or sets a flag that suppresses updates when the value changes.
        /// </summary>
        public bool DoNotUpdateOnValueChange
        {
            get
            {
                return m_DoNotUpdateOnValueChange;
            }

            set
            {
                m_DoNotUpdateOnValueChange = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating that display units are being forced.
        /// </summary>
        public bool ForcingUnitDisplay
        {
            get
            {
                return m_ForcingUnitDisplay;
            }

            set
            {
                m_ForcingUnitDisplay = value;
            }
        }

        #endregion

        #region -- Constructors --

        /// <summary>
        /// Creates a UnitsMixin object and attaches it to the specified
        /// <code>Control</code>.
        /// </summary>
        /// <param name="attachedControl">The <code>Control</code> to which the
        ///   <code>UnitsMixin</code> object is attached</param>
        public UnitsMixin( Control attachedControl )
            : base()
        {
            // The strip is built in the constructor, but focus and key handlers are only hooked by
            // Initialize, which the caller must run next.
            this.attachedControl = attachedControl;
            // The container owns the strip created on the next line, so disposing components in
            // Dispose(bool) disposes the menu too.
            components = new Container();
            _uiContextMenuStrip = new ContextMenuStrip( components );
            // Suspending layout while the items are added, then resuming with false below, avoids
            // a layout pass per item and leaves the pass to a later moment.
            _uiContextMenuStrip.SuspendLayout();

            // 
            // _uiContextMenuStrip
            // 
            _uiContextMenuStrip.Items.AddRange( new ToolStripItem[] {
                insertCurrentValueToolStripMenuItem = new ToolStripMenuItem {
                    Text   = "Insert Current Value",
                    Tag    = this,
                    Name   = "uiInsertCurrentValueMenuItem"
                },
                insertAverageToolStripMenuItem = new ToolStripMenuItem {
                    Text   = "Insert Average From All Values",
                    Tag    = this,
                    Name   = "uiInsertAverageMenuItem"
                },
                insertMedianToolStripMenuItem = new ToolStripMenuItem {
                    Text   = "Insert Median From All Values",
                    Tag    = this,
                    Name   = "uiInsertMedianMenuItem"
                },
                toolStripSeparator1 = new ToolStripSeparator { Name = "toolStripSeparator1" },
                bringExistingValueToForegroundToolStripMenuItem = new ToolStripMenuItem {
                    Text   = "Bring Existing Value To Foreground",
                    Tag    = this,
                    Name   = "bringExistingValueToForegroundToolStripMenuItem",
                    Enabled = false
                },
                deleteSelectedValueToolStripMenuItem = new ToolStripMenuItem {
                    Text   = "Delete Selected Value",
                    Tag    = this,
                    Name   = "deleteSelectedValueToolStripMenuItem",
                    Enabled = false
                },
                toolStripSeparator2 = new ToolStripSeparator { Name = "toolStripSeparator2" },
                resetTotalsToZeroMenuItem = new ToolStripMenuItem {
                    Text   = "Reset Totals to 0",
                    Tag    = this,
                    Name   = "resetTotalsToZeroMenuItem",
                    Size   = new Size( 152, 22 ),
                    Enabled = false
                },
                setToDefaultValueToolStripMenuItem = new ToolStripMenuItem {
                    Text   = "Set to &Default Value",
                    Tag    = this,
                    Name   = "setToDefaultValueToolStripMenuItem",
                    Size   = new Size( 152, 22 ),
                    Enabled = false
                },
                runtimeForcedDisplayUnits = new ToolStripMenuItem( "Forced Display Units" ) {
                    Name               = "runtimeForcedDisplayUnits",
                    Size               = new Size( 152, 22 ),
                    DropDownDirection  = ToolStripDropDownDirection.Left,
                    Enabled            = false
                }
            } );
            // Apart from the three insert items and the separators, every item starts disabled;
            // UpdateContextMenu enables them on each opening from the current value and the
            // remembered values.
            _uiContextMenuStrip.Name = "_uiContextMenuStrip";
            _uiContextMenuStrip.Size = new Size( 153, 194 );
            _uiContextMenuStrip.Text = "_uiContextMenuStrip";
            // Add Event Handlers to forced items ...
            foreach (ToolStripItem tsItem in runtimeForcedDisplayUnits.DropDown.Items) {
                // Each drop-down item of the forced-units submenu sends its click to
                // OnForcedUnitMenuItemClick, which acts on the item's UnitSelection Tag.
                tsItem.Click += OnForcedUnitMenuItemClick;
            }

            _uiContextMenuStrip.ResumeLayout( false );

            insertMedianToolStripMenuItem.Click                             += OnInsertMedianMenuItemClick;
            insertAverageToolStripMenuItem.Click                            += OnInsertAverageMenuItemClick;
            setToDefaultValueToolStripMenuItem.Click                        += OnSetToDefaultValueMenuItemClick;
            resetTotalsToZeroMenuItem.Click                                 += OnResetTotalsMenuItemClick;
            bringExistingValueToForegroundToolStripMenuItem.Click           += OnBringExistingValueToForegroundMenuItemClick;
            deleteSelectedValueToolStripMenuItem.Click                      += OnDeleteSelectedValueMenuItemClick;
            insertCurrentValueToolStripMenuItem.Click                       += OnInsertCurrentValueMenuItemClick;
            runtimeForcedDisplayUnits.Click                                 += OnRuntimeForcedDisplayUnitsClick;
            // Opening sets processingContextMenu and refreshes item states; Closed clears the
            // flag, so focus loss caused by the open menu does not commit the text.
            _uiContextMenuStrip.Opening                                     += OnContextMenuStripOpening;
            _uiContextMenuStrip.Closed                                      += OnContextMenuStripClosed;
            // Replaces whatever ContextMenuStrip the control already had.
            attachedControl.ContextMenuStrip                                =  _uiContextMenuStrip;
            // Appends a suffix to the strip's name so strips installed by the mixin can be told
            // apart.
            attachedControl.ContextMenuStrip.Name                           += " (w/ Units Mixin)";
        }

        /// <summary>
        /// Runs when the static forced-units dictionary changes. Removing the handler before adding
        /// it keeps exactly one subscription per item however often this runs, since removing a
        /// handler that was never added does nothing.
        /// </summary>
        private void ForcedDisplayUnitsConfigCollectionChanged( object sender, CollectionChangeEventArgs e )
        {
            if (s_ForcedDisplayUnits == null || runtimeForcedDisplayUnits == null)
                return;
            foreach (ToolStripItem tsItem in runtimeForcedDisplayUnits.DropDown.Items) {
                tsItem.Click -= OnForcedUnitMenuItemClick;
                tsItem.Click += OnForcedUnitMenuItemClick;
            }
        }

        /// <summary>
        /// Event handler that is fired when the owner control is disposed.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnDisposed( object sender, EventArgs e )
        {
            // Ties the mixin's lifetime to the Forms control, so its handlers are detached and the
            // menu is disposed when the control goes away.
            Dispose();
        }

        /// <summary>
        /// The WPF constructor only validates and stores the control; the context menu and event
        /// hooks come later from InitializeWpf through Initialize.
        /// </summary>
        public UnitsMixin( UserControl attachedControlWPF )
        {
            if (attachedControlWPF == null) {
                throw new ArgumentNullException( nameof( attachedControlWPF ) );
            }

            this.attachedControlWPF = attachedControlWPF;
        }

        /// <summary>
        /// Must run once after construction. Each call adds every handler again, so a second call
        /// makes each event run its handler twice. It ends by showing the current value.
        /// </summary>
        public void Initialize()
        {
            if (attachedControl != null) {
                // Add Windows Forms event handlers
                attachedControl.Disposed                   += OnDisposed;
                attachedControl.GotFocus                   += OnGotFocus;
                attachedControl.LostFocus                  += OnLostFocus;
                attachedControl.KeyPress                   += OnKeyPress;
                // ForcedUnitsConfig creates the static dictionary if needed, so this subscription
                // always attaches to the same instance that RemoveWinFormsHandlers later
                // unsubscribes from.
                ForcedUnitsConfig.CollectionChanged        += ForcedDisplayUnitsConfigCollectionChanged;
                EmptyIsValid                               = false;
            }
            else if (attachedControlWPF != null) {
                InitializeWpf();
            }
            else {
                throw new Exception( "Must specify a Control or a UserControl in constructor." );
            }

            // With no value yet this clears the Forms text, or raises PropertyChanged for "Value"
            // on WPF.
            UpdateTextFromValue();
        }

        /// <summary>
        /// The WPF half of Initialize, in a method of its own so that a Windows Forms control's mixin
        /// never loads WPF.
        /// </summary>
        private void InitializeWpf()
        {
            {
                // Add WPF event handlers
                attachedControlWPF.Loaded              += OnLoaded;
                // Keyboard focus events reuse the Forms focus handlers, since those handlers only
                // take object and EventArgs.
                attachedControlWPF.GotKeyboardFocus    += OnGotFocus;
                attachedControlWPF.LostKeyboardFocus   += OnLostFocus;
                attachedControlWPF.ContextMenuOpening  += OnContextMenuOpening;
                attachedControlWPF.SourceUpdated       += OnSourceUpdated;
                // Attach the context menu
                CreateWpfContextMenu();
                // Replaces any ContextMenu the UserControl already had with the one just built.
                attachedControlWPF.ContextMenu         = m_ContextMenu;
                // Bindings in the control that set no source of their own now resolve against the
                // mixin, so PropertyChanged for "Value" refreshes them.
                attachedControlWPF.DataContext         = this;
                EmptyIsValid                           = false;
            }
        }

        #endregion

        #region -- Disposal --

        public void Dispose()
        {
            // Runs the managed cleanup, then GC.SuppressFinalize tells the runtime that no
            // finalizer pass is needed for this object.
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Gets whether this object has been disposed.
        /// </summary>
        public bool Disposed
        {
            get
            {
                return disposed;
            }
        }

        /// <summary>
        /// The disposing flag guards only the handler removal and the component disposal; disposed
        /// is set afterwards in both cases so later calls return immediately.
        /// </summary>
        private void Dispose( bool disposing )
        {
            if (disposed)
                return;
            if (disposing) {
                RemoveWinFormsHandlers();
                // Called only for a WPF control, so a Windows Forms control's mixin never loads WPF.
                if (attachedControlWPF != null)
                    RemoveWpfHandlers();
                // Disposing the container disposes the ContextMenuStrip it owns; on the WPF path
                // components is null and this step is skipped.
                if (components != null)
                    components.Dispose();
            }

            disposed = true;
        }

        private void RemoveWinFormsHandlers()
        {
            // Returns at once for a WPF-attached mixin.
            if (attachedControl == null)
                return;
            attachedControl.Disposed            -= OnDisposed;
            attachedControl.GotFocus            -= OnGotFocus;
            attachedControl.LostFocus           -= OnLostFocus;
            attachedControl.KeyPress            -= OnKeyPress;
            // Unsubscribes from the static dictionary only if it exists; Initialize's use of
            // ForcedUnitsConfig guarantees that once Initialize has run on the Forms path.
            if (s_ForcedDisplayUnits != null)
                s_ForcedDisplayUnits.CollectionChanged -= ForcedDisplayUnitsConfigCollectionChanged;
        }

        private void RemoveWpfHandlers()
        {
            // Detaches the control events only; the WPF menu items keep their Click handlers, and
            // the control keeps its ContextMenu and DataContext.
            if (attachedControlWPF == null)
                return;
            attachedControlWPF.Loaded              -= OnLoaded;
            attachedControlWPF.GotKeyboardFocus    -= OnGotFocus;
            attachedControlWPF.LostKeyboardFocus   -= OnLostFocus;
            attachedControlWPF.ContextMenuOpening  -= OnContextMenuOpening;
            attachedControlWPF.SourceUpdated       -= OnSourceUpdated;
        }

        #endregion

        #region -- WPF Events --

        /// <summary>
        /// Event handler that occurs when a binding source of the WPF control is updated.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnSourceUpdated( object sender, DataTransferEventArgs e )
        {
            // When a WPF binding updates its source, this re-raises PropertyChanged for "Value" so
            // the displayed value is refreshed from the stored one.
            UpdateTextFromValue();
        }

        /// <summary>
        /// Event handler that occurs when the WPF control is loaded.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnLoaded( object sender, EventArgs e )
        {
            // Loaded can fire each time the element enters the visual tree, so removing before
            // adding leaves a single SourceUpdated subscription instead of one more per load.
            if (attachedControlWPF != null) {
                attachedControlWPF.SourceUpdated -= OnSourceUpdated;
                attachedControlWPF.SourceUpdated += OnSourceUpdated;
            }
        }

        private void OnContextMenuOpening( object sender, ContextMenuEventArgs e )
        {
            // WPF has no close hook here, so the flag stays set until ApplyForcedDisplayUnits
            // clears it on the next focus gain.
            processingContextMenu = true;
            originalText          = UnformattedDisplayValue;
            UpdateContextMenu();
        }

        public void AssignContextMenu( Visual myVisual )
        {
            // Anything that is not a FrameworkElement cannot carry a ContextMenu and is ignored.
            FrameworkElement element = myVisual as FrameworkElement;
            if (element == null)
                return;
            // An element that already has a menu keeps it and only has it made visible; otherwise
            // it gets the shared menu, which is created on first need. The same menu instance can
            // thus end up on several elements.
            if (element.ContextMenu != null) {
                element.ContextMenu.Visibility = Visibility.Visible;
            }
            else {
                if (m_ContextMenu == null)
                    CreateWpfContextMenu();
                element.ContextMenu = m_ContextMenu;
            }
        }

        /// <summary>
        /// Each call builds fresh items and handlers and replaces the fields. There is no
        /// forced-units submenu on WPF, and the underscore in the Default header marks the access
        /// key in WPF, as the ampersand does in the Forms menu.
        /// </summary>
        private void CreateWpfContextMenu()
        {
            m_ContextMenu                              = new ContextMenu();
            wpfInsertCurrentValueMenuItem              = new MenuItem { Header = "Insert Current Value" };
            wpfInsertAverageMenuItem                   = new MenuItem { Header = "Insert Average From All Values" };
            wpfInsertMedianMenuItem                    = new MenuItem { Header = "Insert Median From All Values" };
            wpfBringExistingValueToForegroundMenuItem  = new MenuItem { Header = "Bring Existing Value To Foreground" };
            wpfDeleteSelectedValueMenuItem             = new MenuItem { Header = "Delete Selected Value" };
            wpfResetTotalsToZeroMenuItem               = new MenuItem { Header = "Reset Totals to 0" };
            m_Separator                                = new Separator();
            wpfSetToDefaultValueMenuItem               = new MenuItem { Header = "Set to _Default Value" };
            wpfInsertCurrentValueMenuItem.Click             += OnInsertCurrentValueMenuItemClick;
            wpfInsertAverageMenuItem.Click                  += OnInsertAverageMenuItemClick;
            wpfInsertMedianMenuItem.Click                   += OnInsertMedianMenuItemClick;
            wpfBringExistingValueToForegroundMenuItem.Click += OnBringExistingValueToForegroundMenuItemClick;
            wpfDeleteSelectedValueMenuItem.Click            += OnDeleteSelectedValueMenuItemClick;
            wpfResetTotalsToZeroMenuItem.Click              += OnResetTotalsMenuItemClick;
            wpfSetToDefaultValueMenuItem.Click              += OnSetToDefaultValueMenuItemClick;
            // Menu items bind against the mixin as well, matching the control's DataContext.
            m_ContextMenu.DataContext                       = this;
            m_ContextMenu.Items.Add( wpfInsertCurrentValueMenuItem );
            m_ContextMenu.Items.Add( wpfInsertAverageMenuItem );
            m_ContextMenu.Items.Add( wpfInsertMedianMenuItem );
            m_ContextMenu.Items.Add( wpfBringExistingValueToForegroundMenuItem );
            m_ContextMenu.Items.Add( wpfDeleteSelectedValueMenuItem );
            m_ContextMenu.Items.Add( wpfResetTotalsToZeroMenuItem );
            m_ContextMenu.Items.Add( m_Separator );
            m_ContextMenu.Items.Add( wpfSetToDefaultValueMenuItem );
        }

        #endregion

        #region -- General Accessors --

        private IUnitsMixinOwnerTemplate Owner
        {
            get
            {
                // A WPF control takes precedence; the result is null when the attached control
                // does not implement IUnitsMixinOwnerTemplate.
                return attachedControlWPF != null ?
                           attachedControlWPF as IUnitsMixinOwnerTemplate :
                           attachedControl as IUnitsMixinOwnerTemplate;
            }
        }

        public string Name
        {
            get
            {
                // Name is the key into both static dictionaries and into ControlSettings, so
                // renaming a control points it at different entries; entries under the old name
                // stay where they are.
                return attachedControl != null ? attachedControl.Name : attachedControlWPF.Name;
            }

            set
            {
                if (attachedControl != null) {
                    attachedControl.Name = value;
                }
                else {
                    attachedControlWPF.Name = value;
                }
            }
        }

        /// <summary>
        /// Checks that a forced display unit does not hide what the internal unit is.
        /// </summary>
        [Conditional( "DEBUG" )]
        private void VerifyDisplayUnits()
        {
            // Conditional("DEBUG") removes calls to this method from release builds. The assertion
            // fails when units are forced while the internal units are still System.
            Debug.Assert( !UnitsAreForced || units != UnitSelection.System,
                          "Forced display units hide the internal units." );
        }

        #endregion

        #region -- Numerator Accessors --

        /// <summary>
        /// Gets or sets the unit selection.
        /// </summary>
        public UnitSelection InternalUnits
        {
            get
            {
                return units;
            }

            set
            {
                // Re-renders only on an actual change, so assigning the same selection leaves the
                // display alone.
                if (value != units) {
                    units = value;
                    UpdateTextFromValue();
                }
            }
        }

        public Measurement.MeasurementType MeasurementType
        {
            get
            {
                // Without a value the getter reports Other, and the setter below does nothing at
                // all.
                if (m_Value != null) {
                    return m_Value.MeasurementUnitType;
                }

                return Measurement.MeasurementType.Other;
            }

            set
            {
                if (m_Value != null) {
                    m_Value.MeasurementUnitType = value;
                    UpdateTextFromValue();
                }
            }
        }

        private bool UnitsAreForced
        {
            get
            {
                // True when either the caller-set ForcingUnitDisplay flag or the user's menu
                // choice forces units.
                return ForcingUnitDisplay || UserForcedUnits;
            }
        }

        /// <summary>
        /// Gets or sets the unit selection.
        /// </summary>
        public UnitSelection DenominatorUnits
        {
            get
            {
                return m_DenominatorUnits;
            }

            set
            {
                if (value != m_DenominatorUnits) {
                    m_DenominatorUnits = value;
                    UpdateTextFromValue();
                }
            }
        }

        public Measurement.MeasurementType DenominatorMeasurementType
        {
            get
            {
                // Reads through Value, so with no value or no per-unit denominator it reports
                // Other, and the setter is then ignored.
                if (Value != null && Value.PerUnitDenominator != null) {
                    return Value.PerUnitDenominator.MeasurementUnitType;
                }

                return Measurement.MeasurementType.Other;
            }

            set
            {
                if (Value != null && Value.PerUnitDenominator != null) {
                    Value.PerUnitDenominator.MeasurementUnitType = value;
                    UpdateTextFromValue();
                }
            }
        }

        #endregion

        #region -- Display methods and accessors --

        public UnitSelection DisplayUnits
        {
            get
            {
                // Falls back to System when this control's Name has no entry.
                return ForcedUnitsConfig.ContainsKey( Name ) ? ForcedUnitsConfig[Name] : UnitSelection.System;
            }

            set
            {
                // Goes through ForceDisplayUnits, which returns without effect while there is no
                // value, so an assignment made before a value exists is dropped and the getter
                // keeps reporting the old entry.
                ForceDisplayUnits( value );
            }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            get
            {
                return ForcedUnitsConfig.ContainsKey( Name + "_Denominator" ) ?
                           ForcedUnitsConfig[Name + "_Denominator"] :
                           UnitSelection.System;
            }

            set
            {
                // Unlike DisplayUnits, this writes the "_Denominator" entry even when there is no
                // value, then re-renders.
                ForcedUnitsConfig[Name + "_Denominator"] = value;
                UpdateTextFromValue();
            }
        }

        #endregion

        #region -- Accessors --

        /// <summary>
        /// Gets or sets the measurement value represented by the attached control.
        /// </summary>
        public Measurement Value
        {
            get
            {
                return m_Value;
            }

            set
            {
                // Order matters here: the new measurement is rendered to text and then parsed
                // back, so the stored value becomes a fresh Measurement holding only what the
                // displayed text carries (on Forms, the text produced with Format). If that parse
                // throws, UpdateValueFromText leaves m_Value null.
                suppressCellEditorValueChangedUntilLostFocus = false;
                ComittingChange                              = true;
                m_Value = value;
                if (value != null && value.PerUnitDenominator != null) {
                    // Denominator units are taken from the incoming value before the round trip so
                    // they follow the assignment.
                    m_DenominatorUnits = value.PerUnitDenominator.Units;
                }

                UpdateTextFromValue();
                UpdateValueFromText();
                // Internal units come from the re-parsed measurement, not from the value that was
                // passed in.
                if (m_Value != null)
                    units = m_Value.Units;
            }
        }

        /// <summary>
        /// Moves the current value to the front of the remembered values of this control.
        /// </summary>
        public void UpdateListOrder()
        {
            // Does nothing without a value or without a remembered list for this Name.
            if (m_Value == null || !DefaultValues.ContainsKey( Name ))
                return;
            List<Measurement> list    = DefaultValues[Name];
            Measurement       current = m_Value;
            // Null entries are dropped first so the index search and the move only deal with real
            // measurements.
            list.RemoveAll( item => item == null );
            int index = list.FindIndex( m => Equals( m, current ) );
            // Returns when the value is absent (-1) or already first (0). For example, a list [A,
            // B, C] whose C equals the current value has index 2 and becomes [C, A, B]; matching
            // uses Measurement's Equals, and the list's own entry is moved rather than the current
            // value.
            if (index <= 0)
                return;
            Measurement existing = list[index];
            list.RemoveAt( index );
            list.Insert( 0, existing );
        }

        /// <summary>
        /// Applies a remembered measurement. A null sample clears the value, announces it only
        /// through PropertyChanged (Forms text is left as it is), and sets the flag that the
        /// non-null path clears.
        /// </summary>
        private void SetValueFromSample( Measurement a )
        {
            ComittingChange = true;
            if (a == null) {
                m_Value = null;
                NotifyValuePropertyChanged();
                ComittingChange                              = false;
                suppressCellEditorValueChangedUntilLostFocus = true;
                return;
            }

            suppressCellEditorValueChangedUntilLostFocus = false;
            // With no current value the sample is copied whole; otherwise only its numeric value
            // is taken, so the current units and denominator stay. The value is then moved to the
            // front of the list, rendered and re-parsed, as in the Value setter.
            if (m_Value == null)
                m_Value = new Measurement( a );
            else
                m_Value.SetValue( a.Value );
            UpdateListOrder();
            UpdateTextFromValue();
            UpdateValueFromText();
        }

        #endregion

        #region -- Attribute accessors --

        /// <summary>
        /// Gets or sets a flag indicating whether the object allows empty strings as valid input.
        /// </summary>
        public bool EmptyIsValid
        {
            get
            {
                return m_EmptyIsValid;
            }

            set
            {
                m_EmptyIsValid = value;
            }
        }

        private void NotifyValuePropertyChanged()
        {
            PropertyChangedEventHandler handlers = PropertyChanged;
            // Raised under the literal name "Value", which WPF bindings to the Value property
            // listen for.
            handlers?.Invoke( this, new PropertyChangedEventArgs( "Value" ) );
        }

        #endregion

        #region -- Event Handlers --

        /// <summary>
        /// Called when the background color of the attached control changes.
        /// </summary>
        /// <param name="backColor"></param>
        public void OnBackColorChanged( Color backColor )
        {
            // Only records the colour; nothing in this class reads previousBackground back.
            previousBackground = backColor;
        }

        /// <summary>
        /// The back colour the user chose for this control (kept in ControlSettings), or
        /// defaultColor when none was chosen.
        /// </summary>
        public Color GetUserBackColor( Color defaultColor )
        {
            // Looks up the key Name + ".BackColor" and turns the stored int into a Color with
            // Color.FromArgb; defaultColor is returned when the lookup reports no entry.
            return ControlSettings.GetControlProperty( Name + ".BackColor", out int argb ) ? Color.FromArgb( argb ) : defaultColor;
        }

        /// <summary>
        /// The fore colour the user chose for this control, or defaultColor when none was chosen.
        /// </summary>
        public Color GetUserForeColor( Color defaultColor )
        {
            return ControlSettings.GetControlProperty( Name + ".ForeColor", out int argb ) ? Color.FromArgb( argb ) : defaultColor;
        }

        /// <summary>
        /// Gets whether or not units had been locked by the user.
        /// </summary>
        public bool UserForcedUnits
        {
            get
            {
                return m_UserForcedUnits;
            }
        }

        /// <summary>
        /// Gets the reference to the collection of display units.
        /// </summary>
        public static SerializableDictionary<string, UnitSelection> ForcedUnitsConfig
        {
            get
            {
                // Created on first access, so callers never receive null and every instance shares
                // the same dictionary.
                if (s_ForcedDisplayUnits == null)
                    s_ForcedDisplayUnits = new SerializableDictionary<string, UnitSelection>();
                return s_ForcedDisplayUnits;
            }
        }

        private static SerializableDictionary<string, List<Measurement>> DefaultValues
        {
            get
            {
                if (s_DefaultValues == null)
                    s_DefaultValues = new SerializableDictionary<string, List<Measurement>>();
                return s_DefaultValues;
            }
        }

        /// <summary>
        /// Does nothing without a value. A copy is stored, so later edits to m_Value do not alter
        /// the remembered entry; a new Name gets a one-item list, and an existing list gains the
        /// copy only if no equal entry is already there.
        /// </summary>
        internal void AddDefaultValue( bool doNotSave = false )
        {
            if (m_Value == null)
                return;
            SerializableDictionary<string, List<Measurement>> defaults = DefaultValues;
            if (defaults.ContainsKey( Name )) {
                AddUnique( new Measurement( m_Value ), defaults[Name] );
            }
            else {
                defaults.Add( Name, new List<Measurement> { new Measurement( m_Value ) } );
            }
        }

        public static Measurement GetDefaultValue( string controlName )
        {
            // Returns the first remembered measurement itself, not a copy, or a new empty
            // Measurement when the Name has no entry or its list is empty, so the result is never
            // null.
            Measurement m = new Measurement();
            SerializableDictionary<string, List<Measurement>> defaults = DefaultValues;
            if (defaults.ContainsKey( controlName ) && defaults[controlName].Count > 0)
                m = defaults[controlName][0];
            return m;
        }

        private void SetForcedDisplayUnits( UnitSelection unitSelection, bool verifyValueFirst )
        {
            // ForceDisplayUnits passes true, so with no value nothing is recorded or changed.
            if (verifyValueFirst && m_Value == null)
                return;
            // Steps run in this order: the menu tag records the selection, the Name's entry is
            // set, the flags mark a user-forced change, the numerator is converted, and the value
            // is rendered and re-parsed so text and value agree in the new units.
            if (runtimeForcedDisplayUnits != null)
                runtimeForcedDisplayUnits.Tag = unitSelection;
            if (ForcedUnitsConfig.ContainsKey( Name )) {
                ForcedUnitsConfig[Name] = unitSelection;
            }
            else {
                ForcedUnitsConfig.Add( Name, unitSelection );
            }

            ComittingChange    = true;
            m_UserForcedUnits  = true;
            if (m_Value != null)
                m_Value.Numerator.Units = unitSelection;
            suppressCellEditorValueChangedUntilLostFocus = false;
            UpdateTextFromValue();
            UpdateValueFromText();
        }

        /// <summary>
        /// Does nothing when no forced units were ever created or read.
        /// MigrationOfUnitSelections.Process runs over the dictionary before it is serialised with
        /// Json.NET to the config file beside the program, and any existing file is deleted first
        /// and replaced whole.
        /// </summary>
        public static void SaveForcedUnits()
        {
            if (s_ForcedDisplayUnits == null)
                return;
            MigrationOfUnitSelections.Process( s_ForcedDisplayUnits );
            string filename = Program.MyPath() + "\\" + Globals.ProductPropertyFilename( "config" );
            // Create a file to write to.
            if (File.Exists( filename )) {
                File.Delete( filename );
            }

            File.WriteAllText( filename, JsonConvert.SerializeObject( s_ForcedDisplayUnits ) );
        }

        public void ForceDisplayUnits( UnitSelection desiredUnits )
        {
            SetForcedDisplayUnits( desiredUnits, true );
        }

        private void ClearForcedDisplayUnits()
        {
            // Stores System rather than removing the key, so DisplayUnits reads System either way.
            // It neither converts nor re-renders the value; ApplyForcedDisplayUnits does that on
            // the next focus gain for a Forms control.
            if (ForcedUnitsConfig.ContainsKey( Name )) {
                ForcedUnitsConfig[Name] = UnitSelection.System;
            }
            else {
                ForcedUnitsConfig.Add( Name, UnitSelection.System );
            }

            ComittingChange   = true;
            m_UserForcedUnits = false;
        }

        #endregion

        #region -- Formatting and Values --

        public static string DefaultFormat
        {
            get
            {
                // Resolved lazily, so assigning null makes the next read fall back to "g10" again.
                if (s_DefaultFormat == null) {
                    s_DefaultFormat = "g10";
                }

                return s_DefaultFormat;
            }

            set
            {
                s_DefaultFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the based display format for values in the text box when not being edited.
        /// </summary>
        [Localizable( true )]
        public string Format
        {
            get
            {
                // The first resolved format is cached in m_Format, taking the value's own Format
                // when it has one and otherwise DefaultFormat. Later changes to either are not
                // picked up until null is assigned to Format.
                if (m_Format != null) {
                    return m_Format;
                }
                else {
                    if (m_Value != null && m_Value.Format != null) {
                        return m_Format = m_Value.Format;
                    }
                    else {
                        return m_Format = DefaultFormat;
                    }
                }
            }

            set
            {
                // Setting a different format re-renders at once; setting null clears the cache so
                // the next read resolves again.
                if (value != m_Format) {
                    m_Format = value;
                    UpdateTextFromValue();
                }
            }
        }

        /// <summary>
        /// Chooses the unit used to parse displayed text: System for a Forms control, and for WPF
        /// this control's forced display unit, which is itself System when none is configured.
        /// </summary>
        private UnitSelection JEgvvf3eVMy()
        {
            UnitSelection unitSelection = UnitSelection.System;

            if (attachedControl == null) {
                unitSelection = DisplayUnits;
            }

            return unitSelection;
        }

        /// <summary>
        /// Returns a Measurement representing the currently displayed (but not necessarily
        /// committed) value.
        /// </summary>
        public Measurement GetDisplayedCalculatedValue( string text = null )
        {
            // Without an explicit text it reads the Forms control's text, or for WPF the stored
            // value's unformatted string, so on WPF this re-parses the stored value rather than
            // anything being typed.
            if (text == null)
                text = attachedControl != null ? attachedControl.Text : UnformattedDisplayValue;
            Measurement measure;
            bool        badValue = false;
            try {
                measure = new Measurement( text, new SizedUnit( JEgvvf3eVMy() ) );
            }
            catch (BadUnitsException) {
                throw;
            }
            catch (ArgumentNullException) {
                // When EmptyIsValid is set, text that makes Measurement throw
                // ArgumentNullException becomes a plain measurement set to "0"; otherwise the same
                // exception is rethrown.
                badValue = true;
                if (EmptyIsValid) {
                    measure = new Measurement();
                    measure.SetValue( "0" );
                }
                else {
                    throw;
                }
            }

            // A per-unit denominator is carried over as a clone, so the returned measurement never
            // shares a denominator object with m_Value, and its display units are set to the
            // denominator's internal units.
            if (m_Value != null && null != m_Value.PerUnitDenominator && (!badValue || EmptyIsValid)) {
                measure.PerUnitDenominator              = m_Value.PerUnitDenominator.Clone() as Measurement;
                measure.PerUnitDenominator.DisplayUnits = m_Value.PerUnitDenominator.Units;
            }

            return measure;
        }

        /// <summary>
        /// Updates the actual measurement value based on the currently displayed string value.
        /// </summary>
        public void UpdateValueFromText()
        {
            // Any exception during parsing or conversion is swallowed. When
            // GetDisplayedCalculatedValue throws, temp stays null and the stored value becomes
            // null, and ValueChanged is still raised.
            Measurement temp = null;
            try {
                temp = GetDisplayedCalculatedValue();
                // The back-reference is set only while CheckForAutoConvert runs and cleared
                // afterwards, so the stored measurement keeps no link to this mixin.
                temp.ParentUnitsMixin = this;
                CheckForAutoConvert( ref temp, DisplayUnits );
                if (temp != null)
                    temp.ParentUnitsMixin = null;
            }
            catch (Exception) { }

            m_Value = temp;
            ValueChanged?.Invoke( this, EventArgs.Empty );
            SerializableDictionary<string, List<Measurement>> dic = DefaultValues;
            // The first successful value for a Name seeds its remembered list; later values are
            // added only through AddDefaultValue.
            if (temp != null && !dic.ContainsKey( Name ))
                dic.Add( Name, new List<Measurement> { new Measurement( temp ) } );
        }

        /// <summary>
        /// Takes the displayed text as the value (the WPF text box calls this as the user types).
        /// The flag is not read.
        /// </summary>
        public void UpdateSource( bool force )
        {
            UpdateValueFromText();
        }

        /// <summary>
        /// Shows the stored value in the attached control; the flag is not read.
        /// </summary>
        public void UpdateTarget( bool force )
        {
            UpdateTextFromValue();
        }

        /// <summary>
        /// Updates the displayed value from the stored measurement.
        /// </summary>
        public void UpdateTextFromValue()
        {
            if (attachedControl != null) {
                // Forms text is the numeric value formatted with Format and ParseStyle.Localized,
                // or empty with no value; WPF gets only the "Value" notification and formats
                // through its bindings.
                attachedControl.Text = m_Value == null ? string.Empty : m_Value.Value.ToString( Format, ParseStyle.Localized );
            }
            else {
                NotifyValuePropertyChanged();
            }
        }

        private static void AddUnique( Measurement measurement, List<Measurement> list )
        {
            // Null arguments are ignored, and an entry is added only if no existing one is equal
            // to it under Measurement's Equals.
            if (measurement == null || list == null)
                return;
            if (!list.Exists( m => Equals( m, measurement ) ))
                list.Add( measurement );
        }

        /// <summary>
        /// Converts the target measurement to the requested units when units other than the
        /// system units are requested.
        /// </summary>
        public static void CheckForAutoConvert( ref Measurement target, UnitSelection targetUnits = UnitSelection.System )
        {
            // With System as the target (also the default), the measurement is left unchanged.
            // Otherwise its numerator's units are set in place; the ref parameter is never
            // reassigned.
            if (target == null || targetUnits == UnitSelection.System)
                return;
            target.Numerator.Units = targetUnits;
        }

        /// <summary>
        /// Gets the stored value as text without the display format applied.
        /// </summary>
        public string UnformattedDisplayValue
        {
            get
            {
                // AsMeasuredString is used without the display Format, which is why WPF parsing in
                // GetDisplayedCalculatedValue starts from this text.
                return m_Value == null ? string.Empty : m_Value.AsMeasuredString();
            }
        }

        /// <summary>
        /// <p>
        /// To make copying to the Windows clipboard the text rendered in the textbox is strictly
        /// numeric based on the format specifier for that box and the unit selection.
        /// </p>
        /// </summary>
        public void CopyValueToClipboard()
        {
            // The clipboard is cleared first, so it stays empty whenever parsing fails. On Forms a
            // failed parse of the typed text falls back to the stored numerator's string and
            // writes that back into the control instead of copying; if that also fails, for
            // example with no value, nothing changes.
            if (attachedControl != null) {
                System.Windows.Forms.Clipboard.Clear();
                Measurement measurement;
                try {
                    measurement = GetDisplayedCalculatedValue();
                    // Passing true to SetDataObject keeps the copied text on the clipboard after
                    // the application exits.
                    System.Windows.Forms.Clipboard.SetDataObject( measurement.AsMeasuredString(), true );
                }
                catch (Exception) {
                    try {
                        measurement          = GetDisplayedCalculatedValue( Value.Numerator.AsMeasuredString() );
                        attachedControl.Text = measurement.AsMeasuredString();
                    }
                    catch (Exception) { }
                }
            }
            else {
                System.Windows.Clipboard.Clear();
                try {
                    Measurement measurement = GetDisplayedCalculatedValue();
                    System.Windows.Clipboard.SetDataObject( measurement.AsMeasuredString(), true );
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Applies the configured forced display units to the stored value.
        /// </summary>
        private void ApplyForcedDisplayUnits()
        {
            // Always clears processingContextMenu, which is how a WPF menu's flag gets reset. On
            // Forms it converts the stored numerator to this Name's forced units, or to System
            // when there is none; with no value, the NullReferenceException is caught and nothing
            // changes.
            processingContextMenu = false;
            if (attachedControl != null) {
                try {
                    if (ForcedUnitsConfig.ContainsKey( Name )) {
                        m_Value.Numerator.Units = ForcedUnitsConfig[Name];
                    }
                    else {
                        m_Value.Numerator.Units = UnitSelection.System;
                    }
                }
                catch (NullReferenceException) { }
            }
        }

        #endregion

        #region -- Context Menu --

        /// <summary>
        /// Updates the context menu items to match the current value and forced units.
        /// </summary>
        private void UpdateContextMenu()
        {
            // Item states follow two facts. For example, a value with no remembered list enables
            // only Reset Totals, while a remembered list with no value enables only Set to
            // Default.
            bool hasValue    = m_Value != null;
            bool hasDefaults = DefaultValues.ContainsKey( Name );
            if (attachedControl != null) {
                // The Tag is refreshed from the configuration on each opening, and the drop-down
                // item whose tag matches it gets the check mark.
                runtimeForcedDisplayUnits.Tag = ForcedUnitsConfig.ContainsKey( Name ) ? ForcedUnitsConfig[Name] : UnitSelection.System;
                foreach (ToolStripItem tsItem in runtimeForcedDisplayUnits.DropDown.Items) {
                    ToolStripMenuItem menuItem = tsItem as ToolStripMenuItem;
                    if (menuItem != null && menuItem.Tag is UnitSelection)
                        menuItem.Checked = (UnitSelection)menuItem.Tag == (UnitSelection)runtimeForcedDisplayUnits.Tag;
                }

                // The submenu is enabled only when its drop-down holds items.
                runtimeForcedDisplayUnits.Enabled                       = runtimeForcedDisplayUnits.DropDown.Items.Count > 0;
                bringExistingValueToForegroundToolStripMenuItem.Enabled = hasValue && hasDefaults;
                deleteSelectedValueToolStripMenuItem.Enabled            = hasValue && hasDefaults;
                resetTotalsToZeroMenuItem.Enabled                       = hasValue;
                setToDefaultValueToolStripMenuItem.Enabled              = hasDefaults;
            }
            else if (m_ContextMenu != null) {
                wpfBringExistingValueToForegroundMenuItem.IsEnabled = hasValue && hasDefaults;
                wpfDeleteSelectedValueMenuItem.IsEnabled            = hasValue && hasDefaults;
                wpfResetTotalsToZeroMenuItem.IsEnabled              = hasValue;
                wpfSetToDefaultValueMenuItem.IsEnabled              = hasDefaults;
            }
        }

        private void OnForcedUnitMenuItemClick( object sender, EventArgs e )
        {
            ToolStripItem item = sender as ToolStripItem;
            // Ignores senders that are not ToolStripItems or whose Tag is not a UnitSelection.
            if (item == null || !(item.Tag is UnitSelection))
                return;
            UnitSelection selection = (UnitSelection)item.Tag;
            // Choosing System clears the forced units; any other selection is forced, which
            // converts and re-renders the value.
            if (selection == UnitSelection.System)
                ClearForcedDisplayUnits();
            else
                ForceDisplayUnits( selection );
        }

        private void OnSetToDefaultValueMenuItemClick( object sender, EventArgs e )
        {
            SetToDefaultValue();
        }

        private void OnRuntimeForcedDisplayUnitsClick( object sender, EventArgs e )
        {
            // Passes the parent item itself, whose Tag holds the selection recorded on the last
            // opening, so clicking the parent re-applies that selection, or clears it when it is
            // System.
            OnForcedUnitMenuItemClick( runtimeForcedDisplayUnits, EventArgs.Empty );
        }

        private void OnResetTotalsMenuItemClick( object sender, EventArgs e )
        {
            ResetTotals();
        }

        private void OnInsertMedianMenuItemClick( object sender, EventArgs e )
        {
            InsertMedian();
        }

        private void OnInsertAverageMenuItemClick( object sender, EventArgs e )
        {
            InsertAverage();
        }

        private void OnBringExistingValueToForegroundMenuItemClick( object sender, EventArgs e )
        {
            BringExistingValueToForeground();
        }

        private void OnDeleteSelectedValueMenuItemClick( object sender, EventArgs e )
        {
            DeleteSelectedValue();
        }

        private void OnInsertCurrentValueMenuItemClick( object sender, EventArgs e )
        {
            InsertCurrentValue();
        }

        #endregion

        #region -- Numeric Event Handlers --

        /// <summary>
        /// Commits the displayed text when enter is pressed.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The event arguments for the keypress event.</param>
        private void OnKeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
        {
            // Character 13 is the carriage return sent by Enter. The text is committed without
            // re-rendering, unlike focus loss.
            if (e.KeyChar == 13) {
                UpdateValueFromText();
            }
        }

        #endregion

        #region -- GotFocus/LostFocus --

        /// <summary>
        /// Controls the committing member.
        /// </summary>
        public bool ComittingChange { get; private set; } = false;

        /// <summary>
        /// Keeps the graphical interface in sync with the membership variables.
        /// </summary>
        public void UnitsChanged()
        {
            // Re-renders from the stored value only; nothing is re-parsed.
            UpdateTextFromValue();
        }

        /// <summary>
        /// Captures the gotfocus event and updates the display value to facilitate entry.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The event arguments provided by the event.</param>
        private void OnGotFocus( object sender, EventArgs e )
        {
            // Forced units are applied before rendering so editing starts in the configured units;
            // clearing ComittingChange marks the control as being edited.
            ApplyForcedDisplayUnits();
            ComittingChange = false;
            UpdateTextFromValue();
        }

        /// <summary>
        /// Occurs on lost focus and commits the value when focus is not from the context menu
        /// being selected.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The event arguments for the lost focus event.</param>
        private void OnLostFocus( object sender, EventArgs e )
        {
            // While a context menu is open, focus loss is expected; committing here would
            // overwrite the text captured when the menu opened. The flag is cleared again when
            // the menu closes or when forced units are applied on the next focus gain.
            if (processingContextMenu)
                return;
            // Parses the text and then re-renders it, so the control shows the committed value in
            // its display format. Text that fails to parse leaves the value null, and on Forms the
            // box then becomes empty.
            suppressCellEditorValueChangedUntilLostFocus = false;
            ComittingChange                              = true;
            UpdateValueFromText();
            UpdateTextFromValue();
        }

        #endregion

        #region -- Context Menu Handlers --

        private void OnContextMenuStripOpening( object sender, EventArgs e )
        {
            // Marks the menu as open so the focus loss it causes does not commit, and refreshes
            // which items are enabled.
            processingContextMenu = true;
            UpdateContextMenu();
        }

        private void OnContextMenuStripClosed( object sender, ToolStripDropDownClosedEventArgs e )
        {
            processingContextMenu = false;
        }

        private void SetToDefaultValue()
        {
            // Uses the first remembered value, or an empty Measurement when none exists; with a
            // current value present, only the numeric part is taken over.
            SetValueFromSample( GetDefaultValue( Name ) );
        }

        private void ResetTotals()
        {
            // Works on the stored sample; with no value only the re-render happens.
            m_Value?.ResetSample();
            UpdateTextFromValue();
        }

        private void InsertAverage()
        {
            m_Value?.InsertAverageIntoSample();
            UpdateTextFromValue();
        }

        private void BringExistingValueToForeground()
        {
            // Moves the current value to the front of the remembered list, so it becomes what Set
            // to Default picks.
            UpdateListOrder();
            UpdateTextFromValue();
        }

        private void DeleteSelectedValue()
        {
            // Removes every remembered entry equal to the current value while leaving that value
            // on display. The key stays even when the list empties, so Set to Default stays
            // enabled and then supplies an empty Measurement.
            if (m_Value == null || !DefaultValues.ContainsKey( Name ))
                return;
            Measurement current = m_Value;
            DefaultValues[Name].RemoveAll( m => Equals( m, current ) );
            UpdateTextFromValue();
        }

        private void InsertMedian()
        {
            m_Value?.InsertMedianIntoSample();
            UpdateTextFromValue();
        }

        /// <summary>
        /// A parse failure is ignored. Otherwise the parsed measurement replaces the value
        /// directly, without the forced-unit conversion or the ValueChanged event of
        /// UpdateValueFromText, and a copy is added to the remembered list.
        /// </summary>
        private void InsertCurrentValue()
        {
            Measurement m;
            try {
                m = GetDisplayedCalculatedValue();
            }
            catch (Exception) {
                return;
            }

            m.ParentUnitsMixin = null;
            m_Value            = m;
            AddDefaultValue();
            UpdateTextFromValue();
        }

        #endregion
    }

    /// <summary>
    /// Four integer edge coordinates stored exactly as given; nothing here checks that Right is at
    /// least Left or Bottom at least Top.
    /// </summary>
    [Serializable]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT( int left, int top, int right, int bottom )
        {
            Left   = left;
            Top    = top;
            Right  = right;
            Bottom = bottom;
        }
    }

    /// <summary>
    /// A pair of integer coordinates stored exactly as given.
    /// </summary>
    [Serializable]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT( int x, int y )
        {
            X = x;
            Y = y;
        }
    }
}
