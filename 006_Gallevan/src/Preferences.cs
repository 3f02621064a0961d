/*
 * A Windows Forms preferences dialog that reads machine configurations from the local database and
 * copies the user's checkbox, radio and combo box choices into the persisted Settings and into
 * static runtime flags held by CoreSettings, ShapeLayout, Native and MoveMachineWindow. The
 * default constructor builds the controls, then loads the slab property generator, writes the help
 * text and tags the machine chooser buttons with their configs. Changes are applied on two paths.
 * SaveGeneralSettings acts only once the dialog result is OK, requires a chosen machine, saves the
 * settings and rebuilds the generator from that machine's config. btnHandleEvents_Click applies
 * the same choices without those checks or a save. A single data context field serves the queries,
 * the save and the reset-warnings button.
 */
namespace Gallevan
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using RenveNex;
    using RenveNex.Gallevan;
    using GarteLio;
    using GarteLio.Exceptions;
    using GarteLio.GallevanDatabase;
    using GarteLio.Systems;
    using GarteLio.Systems.Machine;
    using GarteLio.ViewModels;
    using PrideTra;
    using PrideTra.Exceptions;
    using PrideTra.Manners;
    using Gallevan.Properties;
    using Font = System.Drawing.Font;
    using Program = Startup.Program;


    public partial class Preferences : Form
    {
        #region Public Enumerations

        /// <summary>
        ///     Types of tabs.
        /// </summary>
        public enum SelectedTab
        {
            /// <summary>
            ///     Null
            /// </summary>
            Null,

            /// <summary>
            ///     General Tab.
            /// </summary>
            General,

            /// <summary>
            ///     <see cref="SlabSystem">Slab</see>
            ///     Tab.
            /// </summary>
            Slab,

            /// <summary>
            ///     Browser Tab.
            /// </summary>
            Browser,

            /// <summary>
            ///     Quick Calibration Tab.
            /// </summary>
            QuickCalibration,

            /// <summary>
            ///     DXF Tab.
            /// </summary>
            DXF,
        }

        #endregion Public Enumerations

        #region Private Fields

        /// <summary>
        /// Holds the connection string passed to the tab-selecting constructor; it stays null when
        /// the caller passes none.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Field initializers run before any constructor body, so this context exists before
        /// InitializeComponent; GatherMoveMachineSettings, SaveGeneralSettings and
        /// btnResetWarnings_Click all work through this one instance.
        /// </summary>
        private GallevanDBDataContext db = new GallevanDBDataContext(DbConns.Instance.GetLocalDatabase());
        private MachineOptionsViewModel mach_opts;
        /// <summary>
        /// First set in AddLateComponentSetup and replaced after each apply, so RecenterOrigin uses
        /// the latest generator; if the first load throws MannerLoadException it stays null until
        /// an apply succeeds.
        /// </summary>
        private ISlabPropertyGenerator PropertyGenerator;
        /// <summary>
        /// Owns the tooltip and any other component created with it, and is disposed with the form
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private ToolTip toolTip1;
        private Label label23;
        private TextBox txtOutlineFrequency;
        private GroupBox grpInitState;
        private GroupBox groupBox49;
        private TabPage tabPage2;
        private GroupBox groupBox18;
        private CheckBox chkDXFMMToleranceException;
        private CheckBox chkConserveInvalidShapes;
        private RadioButton rdoGeologic;
        private RadioButton rdoValGeo;
        private CheckBox chkTryToPreserveShapePos;
        /// <summary>
        /// Its item positions are matched to InvalidShapeContentsPolicy values in enum declaration
        /// order, so the items must be listed in that same order.
        /// </summary>
        private ComboBox cmbInvalidShapeContentsPolicy;
        private GroupBox grpCenterPoint;
        private CheckBox chkAutoCenter1;
        private FolderBrowserDialog folderBrowserDialog;
        private FolderBrowserDialog PreferencesAdvancedBrowser;
        private FolderBrowserDialog dxfFolderDialog;
        private GroupBox groupBox14;
        private Button btnResetWarnings;
        /// <summary>
        /// Its second page is shown when the form opens on the Slab tab.
        /// </summary>
        private TabsOnLeft SwitchPrefsPage;
        private TabPage tabPage3;
        private GroupBox groupBox23;
        private CheckBox chkShowPopUpWhenFittingImage;
        private CheckBox chkPaintBrushClearsErrors;
        private GroupBox groupBox30;
        /// <summary>
        /// Its child controls are looked up by name in GatherMoveMachineSettings to find the
        /// machine chooser buttons.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel11;
        private TextBox txtLocalDBLocation;
        private TextBox txtLiveDBLocation;
        private Label label2;
        private Label label3;
        private Label label4;
        private CheckBox chkUseLocalDB;
        private TableLayoutPanel tableLayoutPanel1;
        private TabsOnLeft tabClean;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private TabPage tabPage6;
        private GroupBox groupBox25;
        private CheckBox chkDebugUDP;
        private Label label6;
        private TextBoxUnits txtXBacklash;
        private Button button7;
        private TextBox txtSlabPath;
        private Label label33;
        private Label label34;
        private TextBox txtRFIDUDP;
        private CheckBox chkFixateCameraX;
        private Button btnAutoFindSlabDir;
        private Label label35;
        private GroupBox groupBox34;
        private TextBoxUnits txtHeadHeight;
        private Label label36;
        private TextBoxUnits textBoxUnits1;
        private TabPage tabPage9;
        private TabPage tabPage8;
        private TabsOnLeft tabsOnLeft1;
        private TabPage tabPage7;
        private GroupBox groupBox29;
        private Button btnUpdateLibraryPath;
        private TabPage tabPage10;
        /// <summary>
        /// Its second page is shown when the caller asks for layout options.
        /// </summary>
        private TabsOnLeft SwitchMachineGeneralLayoutAdvancedTabs;
        private TabPage tabPage12;
        private GroupBox groupBox17;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private Button btnDpiCalibration;
        private FloodFill2.TextBoxSlider txtDxfDpi;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Button btnSaveMachineChanges;
        private Button btnTestChanges;
        private CheckBox chkPreventOutOfBoundsMoves;
        private GroupBox grpDXFParams;
        private CheckBox chkUseEntireShape;
        private TableLayoutPanel tableLayoutPanel21;
        private TableLayoutPanel tableLayoutPanel18;
        private TabPage tabPage11;
        private TabsOnLeft tabsOnLeft2;
        private TabPage tabPage13;
        private GroupBox grpMoveMachineTool;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label5;
        private Label label7;
        private Button button15;
        /// <summary>
        /// Only MachineConfigEntry items count as a choice; any other item type reads as no machine
        /// chosen in GetMachineToUse.
        /// </summary>
        private ComboBox cmbMachToUse;
        private TextBox txtPrefsAdvancedBrowse;
        private GroupBox grpSpacebarStartCut;
        private Label label32;
        private HotkeyControl uiSetSpaceBarStartCutHotKey;
        private Label label1;
        private HotkeyControl uiSetMachMoveHotkey;
        private TableLayoutPanel tableLayoutPanel25;
        private RichTextBox txtHelpText;
        private TableLayoutPanel tableLayoutPanel16;
        private TabPage tabPage14;
        private GroupBox groupBox26;
        private RadioButton rdoBottomOfFile;
        private RadioButton rdoTopOfFile;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        ///     Creates the preferences form.
        /// </summary>
        public Preferences()
        {
            // Must run first, because every later step reads or writes controls created here.
            this.InitializeComponent();

            // Loads the property generator; a manner load failure is reported to the user and the
            // form still opens.
            this.AddLateComponentSetup();

            // Writes the formatted help text into txtHelpText.
            this.GatherStaticFormSettings();

            // Stores machine configs on the chooser buttons, so it needs both the database context
            // and the buttons already present in tableLayoutPanel11.
            this.GatherMoveMachineSettings();
        }

        /// <summary>
        /// Chains to the default constructor, so every control, the database reads and the
        /// generator load are finished before the tab and page choices below are applied.
        /// </summary>
        public Preferences(SelectedTab startTab, bool showLayoutOptions = false, string localDBConnectionString = null)
            : this()
        {
            this.SelectTab(startTab);
            // Only the Slab start tab moves the left tab strip to its second page; every other tab
            // leaves it at its default page.
            if (startTab == SelectedTab.Slab)
                this.SwitchPrefsPage.SelectedIndex = 1;

            // A null argument leaves the field unchanged, which is null on a new form.
            if (localDBConnectionString != null)
                this.connectionString = localDBConnectionString;

            // When true, the machine, layout and advanced strip opens on its second page; when
            // false, it keeps its designer default.
            if (showLayoutOptions == true)
                this.SwitchMachineGeneralLayoutAdvancedTabs.SelectedIndex = 1;
            return;
        }
        #endregion Public Constructors

        /// <summary>
        /// Only MannerLoadException is caught, shown in a message box and logged, leaving
        /// PropertyGenerator unset; any other exception thrown here escapes from the constructor.
        /// </summary>
        private void AddLateComponentSetup()
        {
            try
            {
                this.UpdateServiceArgs();
                this.PropertyGenerator = MannerSettings.MannerLoader(true).PropertyGenerator;
            }
            catch (MannerLoadException failure)
            {
                MessageBox.Show(failure.Message);
                Program.Log($"Exception in AddLateComponentSetup: {failure.ToString()}");
            }
        }

        /// <summary>
        /// Each defined SelectedTab value passes through without changing the form; a value cast
        /// from an integer outside the enum throws ArgumentOutOfRangeException.
        /// </summary>
        private void SelectTab(SelectedTab e)
        {
            switch (e)
            {
                case SelectedTab.Null:
                    break;
                case SelectedTab.General:
                    break;
                case SelectedTab.Slab:
                    break;
                case SelectedTab.Browser:
                    break;
                case SelectedTab.QuickCalibration:
                    break;
                case SelectedTab.DXF:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(e), e, null);
            }
        }

        private void GatherMoveMachineSettings()
        {
            // AsEnumerable makes the filter run in memory after all machine config rows are read,
            // and each of the three queries reads the table again.
            var machines = (from machineConfig in this.db.MachineConfigs.AsEnumerable()
                            where machineConfig.RecordType == (byte)MachineType.Cutter
                            select new AbstractMachineConfig(machineConfig)).ToList();

            var ss = (from machineConfig in this.db.MachineConfigs.AsEnumerable()
                      where machineConfig.RecordType == (byte)MachineType.SideScanner
                      select new AbstractMachineConfig(machineConfig)).ToList();

            var os = (from machineConfig in this.db.MachineConfigs.AsEnumerable()
                      where machineConfig.RecordType == (byte)MachineType.OutlineScanner
                      select new AbstractMachineConfig(machineConfig)).ToList();

            // The combined list holds cutters first, then side scanners, then outline scanners.
            machines.AddRange(ss);
            machines.AddRange(os);

            // Machines without a matching button are skipped. When two configs share a type and
            // product name, the later one in the list overwrites the button's Tag.
            foreach (var machine in machines)
            {
                // The name indexer returns null when no control has that name, and `as` gives null
                // for a control that is not a MenuButton, so both cases fall through the check
                // below.
                var menuButton = this.tableLayoutPanel11.Controls[MachineChooserNameString(machine.MachineType, machine.ProductName)] as MenuButton;

                if (menuButton != null)
                    menuButton.Tag = machine;
            }
        }

        /// <summary>
        /// The name of the machine chooser's button for a machine: its kind and product name, for
        /// example "Cutter_Breton".
        /// </summary>
        private static string MachineChooserNameString(MachineType machineType, string productName)
        {
            return $"{machineType}_{productName}";
        }

        /// <summary>
        /// The ID of the machine chosen in the machine-to-use box; null when none is chosen.
        /// </summary>
        private Guid? GetMachineToUse()
        {
            // A selected item that is not a MachineConfigEntry also gives null here.
            return (this.cmbMachToUse.SelectedItem as MachineConfigEntry)?.GetConfig().MachineConfigID;
        }

        /// <summary>
        /// Copies the conserve checkbox into the settings, then appends one display string per
        /// policy value. Items are added without clearing, so a second call lists each policy
        /// twice. It always returns true.
        /// </summary>
        private bool HandleInvalidShapesChecked()
        {
            Settings.Default.ConserveInvalidShapes = this.chkConserveInvalidShapes.Checked;

            foreach (var contentsPolicy in (InvalidShapeContentsPolicy[])Enum.GetValues(typeof(InvalidShapeContentsPolicy)))
            {
                var cmbString = contentsPolicy.AsDisplayString();
                this.cmbInvalidShapeContentsPolicy.Items.Add(cmbString);
            }

            // Requests a repaint so the new items are drawn.
            this.cmbInvalidShapeContentsPolicy.Invalidate();

            return true;
        }

        /// <summary>
        /// Builds the help text with SelectionFont set before each SelectedText assignment. With
        /// the caret at the end, each assignment inserts its text in the font just chosen, so the
        /// questions come out bold and the answers regular.
        /// </summary>
        private void GatherStaticFormSettings()
        {
            this.txtHelpText.SelectionFont = new Font(this.txtHelpText.Font, FontStyle.Bold);
            this.txtHelpText.SelectedText = "How do the checkbox options work?\n\n";

            this.txtHelpText.SelectionFont = new Font(this.txtHelpText.Font, FontStyle.Regular);
            this.txtHelpText.SelectedText =
                "If the checkbox is checked, it has a lower priority than the spacebar"
                + " start cut action or the Ignore action."
                + " If one has a lower priority, it's action is performed after the other. Otherwise, if the higher priority option"
                + " (Ignore) is found first, the action of the higher priority is"
                + " performed to the exclusion of the other options.\n\n";

            this.txtHelpText.SelectionFont = new Font(this.txtHelpText.Font, FontStyle.Bold);
            this.txtHelpText.SelectedText = "What is the spacebar start cut action?\n\n";

            this.txtHelpText.SelectionFont = new Font(this.txtHelpText.Font, FontStyle.Regular);
            this.txtHelpText.SelectedText =
                "The spacebar start cut action  sends the machine to current outline start cut (if set),"
                + " and starts the machine when running. The purpose of this action is to make it easier for the user to"
                + " start a slab.\n\n";
        }

        private void UpdateServiceArgs()
        {

        }

        /// <summary>
        /// Creates a new dialog on each click, separate from the folderBrowserDialog used by
        /// button7; a cancelled dialog leaves the path as it was.
        /// </summary>
        private void btnUpdateLibraryPath_Click(object sender, EventArgs e)
        {
            var f = new FolderBrowserDialog();
            if (f.ShowDialog() != DialogResult.OK)
                return;

            this.txtSlabPath.Text = f.SelectedPath;
        }

        /// <summary>
        /// Nothing is saved unless DialogResult is already OK. A missing machine throws
        /// SlabMachineException, which is not caught in this handler.
        /// </summary>
        private void btnSaveServerChanges_Click(object sender, EventArgs e)
        {
            this.SaveGeneralSettings();
        }

        /// <summary>
        /// Runs the same save as the save button, but shows a SlabMachineException in a message box
        /// and stops before logging. When the save returns early because DialogResult is not OK,
        /// the log line still runs, and a null machine ID logs as empty text.
        /// </summary>
        private void btnTestChanges_Click(object sender, EventArgs e)
        {
            try
            {
                this.SaveGeneralSettings();
            }
            catch (SlabMachineException x)
            {
                MessageBox.Show(x.Message);

                return;
            }

            Program.Log($"Machine to use = {this.GetMachineToUse()}");
        }

        /// <summary>
        /// Acts only when the box becomes checked, and unchecking does nothing. It recenters the
        /// current machine configuration's origin through the loaded generator.
        /// </summary>
        private void chkCenterIfNoError_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkAutoCenter1.Checked == false)
                return;

            var myMach = MachineConfigurations.GetCurrentMachineConfig();
            PropertyGenerator.RecenterOrigin(myMach);
        }

        private void button7_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
                return;

            // Reached only after OK, so the path is copied only from a confirmed choice.
            if (this.folderBrowserDialog.SelectedPath != null)
            {
                this.txtSlabPath.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        private void btnResetWarnings_Click(object sender, EventArgs e)
        {
            // Calls SaveChanges on the shared context without editing anything first, so it writes
            // whatever was already changed through db.
            this.db.SaveChanges();
        }

        private void btnAutoFindSlabDir_Click(object sender, EventArgs e)
        {
            // The folder is filled in only if it exists on disk; otherwise the user is asked to
            // enter it.
            const string defaultDir = @"C:\ExampleCo\Machines\Gallevan\";

            if (Directory.Exists(defaultDir))
            {
                this.txtSlabPath.Text = defaultDir;

                return;
            }

            MessageBox.Show(@"Could not find your default layout browse directory. Please enter it manually in the 'Layout Browse Directory'");
        }

        private void button15_Click(object sender, EventArgs e)
        {
            // Show opens a non-modal window, so each click opens another instance while this form
            // stays usable.
            new Import110().Show();
        }

        private void txtDxfDpi_ValueChanged(object sender, EventArgs e)
        {
            // Written at each slider change as a float; this assignment alone does not persist the
            // settings file.
            Settings.Default.DXFResolution = (float)this.txtDxfDpi.Value;
        }

        private void btnDpiCalibration_Click(object sender, EventArgs e)
        {
            // Opens the calibration window non-modally, and each click opens another instance.
            new CalibrateDXF().Show();

        }

        #region Private Methods

        private void btnResolveSafetyIssue_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the static flag that MoveMachineWindow reads and persists the setting at once
        /// with Save, unlike the other checkboxes, which wait for an apply or a save.
        /// </summary>
        private void PreventOutOfBoundsMovesChanged(object sender, EventArgs e)
        {
            MoveMachineWindow.shouldPreventOOBMove = this.chkPreventOutOfBoundsMoves.Checked;

            Settings.Default.PreventOutOfBoundsMessages = MoveMachineWindow.shouldPreventOOBMove;
            Settings.Default.Save();
        }

        /// <summary>
        /// Applies the same choices as SaveGeneralSettings without checking DialogResult and
        /// without saving the settings file. It leaves the UDP debug flag alone and reloads the
        /// generator with MannerLoader(false) instead of from the linked machine's config.
        /// </summary>
        private void btnHandleEvents_Click(object s, EventArgs er)
        {
            var contentsPolicies = ((InvalidShapeContentsPolicy[])Enum.GetValues(typeof(InvalidShapeContentsPolicy))).ToList();

            // Maps the combo index to a policy by position. Index 0 gives the first declared
            // policy. Index -1, meaning nothing is selected, or an index past the last value gives
            // null from ElementAtOrDefault and falls back to ShapeLayout.ContentsPolicy. The cast
            // to a nullable type makes that default null rather than the enum's first value.
            Settings.Default.InvalidShapeContentsPolicy = contentsPolicies.Cast<InvalidShapeContentsPolicy?>().ElementAtOrDefault(this.cmbInvalidShapeContentsPolicy.SelectedIndex) ?? ShapeLayout.ContentsPolicy;

            var mtu = this.cmbMachToUse;
            // The machine is linked only when an item is selected. A selected item that is not a
            // MachineConfigEntry throws here, after the contents policy is already applied and
            // before any of the flags below are changed.
            if (mtu.SelectedIndex >= 0)
            {
                var machineToUse = this.GetMachineToUse();

                Settings.Default.LinkedMachineConfigID = machineToUse ?? throw new SlabMachineException("Machine to use should not be null.");
            }

            // CoreSettings gets the conserve flag here, while
            // Settings.Default.ConserveInvalidShapes is written only by
            // HandleInvalidShapesChecked.
            CoreSettings.PreventCorruptionReMappings = this.chkConserveInvalidShapes.Checked;

            // Keeps three copies of the same flag in step: the settings, CoreSettings and
            // ShapeLayout. Any state other than rdoGeologic checked, including rdoValGeo checked,
            // clears all three.
            if (this.rdoGeologic.Checked)
            {
                Settings.Default.GeologicIsNegative = true;
                CoreSettings.ValleyGeologicIsNegative = true;
                ShapeLayout.ValleyGeologicIsNegative = true;
            }
            else
            {
                Settings.Default.GeologicIsNegative = false;
                CoreSettings.ValleyGeologicIsNegative = false;
                ShapeLayout.ValleyGeologicIsNegative = false;
            }

            // Each branch sets the persisted setting and the runtime flag to the same value.
            if (this.chkDXFMMToleranceException.Checked)
            {
                Settings.Default.DXFThrowToleranceException = true;
                CoreSettings.DXFConsiderExceptionForInvalidCalculations = true;
            }
            else
            {
                Settings.Default.DXFThrowToleranceException = false;
                CoreSettings.DXFConsiderExceptionForInvalidCalculations = false;
            }

            // The runtime flag in Native and the persisted setting are both set from the checkbox.
            if (this.chkPaintBrushClearsErrors.Checked)
            {
                Native.PaintBrushConsidersErrorsFixed = true;
                Settings.Default.PaintBrushClearsErrors = true;
            }
            else
            {
                Native.PaintBrushConsidersErrorsFixed = false;
                Settings.Default.PaintBrushClearsErrors = false;
            }

            // The settings value and the CoreSettings value are both set from the same checkbox.
            if (this.chkTryToPreserveShapePos.Checked)
            {
                Settings.Default.TryToRestoreOldState = true;
                CoreSettings.ShapeTemplateList_TryToRestoreLastState = true;
            }
            else
            {
                Settings.Default.TryToRestoreOldState = false;
                CoreSettings.ShapeTemplateList_TryToRestoreLastState = false;
            }

            #region Machine Preferences

            Settings.Default.PreventOutOfBoundsMessages = this.chkPreventOutOfBoundsMoves.Checked;

            #endregion Machine Preferences

            // The message appears only once every preceding step has run without throwing.
            MessageBox.Show(@"Events handled & changes applied.");

            // The generator is rebuilt last, so it is created after every flag above is set.
            this.PropertyGenerator = MannerSettings.MannerLoader(false).PropertyGenerator;

            return;

        }

        /// <summary>
        ///     Saves the general settings upon valid form closing.
        /// </summary>
        /// <exception cref="SlabMachineException">
        ///     Choose a machine. You must select a machine to link your
        ///     preset with. Please select one brand when setting up a new machine.
        /// </exception>
        private void SaveGeneralSettings()
        {
            // Returns with nothing changed unless the form's DialogResult is OK, so the settings
            // are applied only when the dialog is accepted.
            if (this.DialogResult != DialogResult.OK)
                return;

            var contentsPolicies = ((InvalidShapeContentsPolicy[])Enum.GetValues(typeof(InvalidShapeContentsPolicy))).ToList();

            Settings.Default.InvalidShapeContentsPolicy = contentsPolicies.Cast<InvalidShapeContentsPolicy?>().ElementAtOrDefault(this.cmbInvalidShapeContentsPolicy.SelectedIndex) ?? ShapeLayout.ContentsPolicy;

            var machineToUse = this.GetMachineToUse();
            // When this throws, Settings.Default.InvalidShapeContentsPolicy has already been
            // changed and nothing after it has.
            if (machineToUse == null)
            {
                throw new SlabMachineException("Choose a machine. You must select a machine to link your preset with. Please select one brand when setting up a new machine.");
            }

            Settings.Default.LinkedMachineConfigID = machineToUse;

            CoreSettings.PreventCorruptionReMappings = this.chkConserveInvalidShapes.Checked;

            // Same three-way flag as in btnHandleEvents_Click: rdoGeologic checked sets all three
            // to true, and any other state clears them.
            if (this.rdoGeologic.Checked)
            {
                Settings.Default.GeologicIsNegative = true;
                CoreSettings.ValleyGeologicIsNegative = true;
                ShapeLayout.ValleyGeologicIsNegative = true;
            }
            else
            {
                Settings.Default.GeologicIsNegative = false;
                CoreSettings.ValleyGeologicIsNegative = false;
                ShapeLayout.ValleyGeologicIsNegative = false;
            }

            if (this.chkDXFMMToleranceException.Checked)
            {
                Settings.Default.DXFThrowToleranceException = true;
                CoreSettings.DXFConsiderExceptionForInvalidCalculations = true;
            }
            else
            {
                Settings.Default.DXFThrowToleranceException = false;
                CoreSettings.DXFConsiderExceptionForInvalidCalculations = false;
            }

            if (this.chkPaintBrushClearsErrors.Checked)
            {
                Native.PaintBrushConsidersErrorsFixed = true;
                Settings.Default.PaintBrushClearsErrors = true;
            }
            else
            {
                Native.PaintBrushConsidersErrorsFixed = false;
                Settings.Default.PaintBrushClearsErrors = false;
            }

            if (this.chkTryToPreserveShapePos.Checked)
            {
                Settings.Default.TryToRestoreOldState = true;
                CoreSettings.ShapeTemplateList_TryToRestoreLastState = true;
            }
            else
            {
                Settings.Default.TryToRestoreOldState = false;
                CoreSettings.ShapeTemplateList_TryToRestoreLastState = false;
            }

            #region Machine Preferences

            Settings.Default.PreventOutOfBoundsMessages = this.chkPreventOutOfBoundsMoves.Checked;

            #endregion Machine Preferences

            // Only this save path copies the UDP debug checkbox into the socket listener.
            ChunkyAsynchronousSocketListener.DebugIO = this.chkDebugUDP.Checked;

            var f = Settings.Default.LinkedMachineConfigID;

            // Looks up the linked config in the shared context by comparing each ID with the
            // nullable linked ID. First throws InvalidOperationException if no row has that ID.
            var g = (from mach in this.db.MachineConfigs.AsEnumerable()
                     where mach.MachineConfigID == f
                     select new AbstractMachineConfig(mach)).First();

            // Settings are saved before the generator is rebuilt, so a failure in the manner load
            // leaves the settings already stored.
            Settings.Default.SaveGlobalInstance();

            this.PropertyGenerator = g.MannerLoader(true).PropertyGenerator;

            return;
        }

        /// <summary>
        /// Disposes the component container, and the tooltip it owns, only when disposing is true,
        /// then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout(false) batch the setup so no layout runs while controls
        /// are created and handlers are attached. Only tabControl1 is added to the form's Controls
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.toolTip1 = new ToolTip(this.components);
            this.label23 = new Label();
            this.txtOutlineFrequency = new TextBox();
            this.grpInitState = new GroupBox();
            this.groupBox49 = new GroupBox();
            this.tabPage2 = new TabPage();
            this.groupBox18 = new GroupBox();
            this.chkDXFMMToleranceException = new CheckBox();
            this.chkConserveInvalidShapes = new CheckBox();
            this.rdoGeologic = new RadioButton();
            this.rdoValGeo = new RadioButton();
            this.chkTryToPreserveShapePos = new CheckBox();
            this.cmbInvalidShapeContentsPolicy = new ComboBox();
            this.grpCenterPoint = new GroupBox();
            this.chkAutoCenter1 = new CheckBox();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.PreferencesAdvancedBrowser = new FolderBrowserDialog();
            this.dxfFolderDialog = new FolderBrowserDialog();
            this.groupBox14 = new GroupBox();
            this.btnResetWarnings = new Button();
            this.SwitchPrefsPage = new TabsOnLeft();
            this.tabPage3 = new TabPage();
            this.groupBox23 = new GroupBox();
            this.chkShowPopUpWhenFittingImage = new CheckBox();
            this.chkPaintBrushClearsErrors = new CheckBox();
            this.groupBox30 = new GroupBox();
            this.tableLayoutPanel11 = new TableLayoutPanel();
            this.txtLocalDBLocation = new TextBox();
            this.txtLiveDBLocation = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.chkUseLocalDB = new CheckBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tabClean = new TabsOnLeft();
            this.tabPage4 = new TabPage();
            this.tabPage5 = new TabPage();
            this.tabPage6 = new TabPage();
            this.groupBox25 = new GroupBox();
            this.chkDebugUDP = new CheckBox();
            this.label6 = new Label();
            this.txtXBacklash = new TextBoxUnits();
            this.button7 = new Button();
            this.txtSlabPath = new TextBox();
            this.label33 = new Label();
            this.label34 = new Label();
            this.txtRFIDUDP = new TextBox();
            this.chkFixateCameraX = new CheckBox();
            this.btnAutoFindSlabDir = new Button();
            this.label35 = new Label();
            this.groupBox34 = new GroupBox();
            this.txtHeadHeight = new TextBoxUnits();
            this.label36 = new Label();
            this.textBoxUnits1 = new TextBoxUnits();
            this.tabPage9 = new TabPage();
            this.tabPage8 = new TabPage();
            this.tabsOnLeft1 = new TabsOnLeft();
            this.tabPage7 = new TabPage();
            this.groupBox29 = new GroupBox();
            this.btnUpdateLibraryPath = new Button();
            this.tabPage10 = new TabPage();
            this.SwitchMachineGeneralLayoutAdvancedTabs = new TabsOnLeft();
            this.tabPage12 = new TabPage();
            this.groupBox17 = new GroupBox();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.btnDpiCalibration = new Button();
            this.txtDxfDpi = new FloodFill2.TextBoxSlider();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.btnSaveMachineChanges = new Button();
            this.btnTestChanges = new Button();
            this.chkPreventOutOfBoundsMoves = new CheckBox();
            this.grpDXFParams = new GroupBox();
            this.chkUseEntireShape = new CheckBox();
            this.tableLayoutPanel21 = new TableLayoutPanel();
            this.tableLayoutPanel18 = new TableLayoutPanel();
            this.tabPage11 = new TabPage();
            this.tabsOnLeft2 = new TabsOnLeft();
            this.tabPage13 = new TabPage();
            this.grpMoveMachineTool = new GroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label5 = new Label();
            this.label7 = new Label();
            this.button15 = new Button();
            this.cmbMachToUse = new ComboBox();
            this.txtPrefsAdvancedBrowse = new TextBox();
            this.grpSpacebarStartCut = new GroupBox();
            this.label32 = new Label();
            this.uiSetSpaceBarStartCutHotKey = new HotkeyControl();
            this.label1 = new Label();
            this.uiSetMachMoveHotkey = new HotkeyControl();
            this.tableLayoutPanel25 = new TableLayoutPanel();
            this.txtHelpText = new RichTextBox();
            this.tableLayoutPanel16 = new TableLayoutPanel();
            this.tabPage14 = new TabPage();
            this.groupBox26 = new GroupBox();
            this.rdoBottomOfFile = new RadioButton();
            this.rdoTopOfFile = new RadioButton();
            this.SuspendLayout();

            this.btnUpdateLibraryPath.Click += this.btnUpdateLibraryPath_Click;
            this.btnSaveMachineChanges.Click += this.btnSaveServerChanges_Click;
            this.btnTestChanges.Click += this.btnTestChanges_Click;
            this.chkAutoCenter1.CheckedChanged += this.chkCenterIfNoError_CheckedChanged;
            this.button7.Click += this.button7_Click;
            this.btnResetWarnings.Click += this.btnResetWarnings_Click;
            this.btnAutoFindSlabDir.Click += this.btnAutoFindSlabDir_Click;
            this.button15.Click += this.button15_Click;
            this.txtDxfDpi.ValueChanged += this.txtDxfDpi_ValueChanged;
            this.btnDpiCalibration.Click += this.btnDpiCalibration_Click;
            this.chkPreventOutOfBoundsMoves.CheckedChanged += this.PreventOutOfBoundsMovesChanged;
            this.txtRFIDUDP.TextChanged += this.txtRFIDUDP_TextChanged;

            this.tabControl1.Dock = DockStyle.Fill;
            this.Controls.Add(this.tabControl1);
            this.Name = "Preferences";
            this.Text = "Preferences";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wraps a MachineConfig for the machine-to-use combo box, so GetMachineToUse can recover
        /// the config from the selected item.
        /// </summary>
        private class MachineConfigEntry
        {
            #region Private Fields

            private MachineConfig _machineConfigDataObject;

            #endregion Private Fields

            #region Public Constructors

            public MachineConfigEntry(MachineConfig machineConfigDataObject)
            {
                this._machineConfigDataObject = machineConfigDataObject;
            }

            #endregion Public Constructors

            #region Public Properties

            /// <summary>
            /// Formats the entry as the config ID, a colon and a space, then the product name; for
            /// example, a config whose product is Breton shows its ID followed by ": Breton".
            /// </summary>
            public string DisplayName => $"{this._machineConfigDataObject.MachineConfigID}: {this._machineConfigDataObject.ProductName}";

            #endregion Public Properties

            #region Public Methods

            public MachineConfig GetConfig() => this._machineConfigDataObject;

            #endregion Public Methods

            private void SetConfig(MachineConfig machineConfigDataObject)
            {
                this._machineConfigDataObject = machineConfigDataObject;
            }
        }
        #endregion Private Methods


        private void txtRFIDUDP_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
