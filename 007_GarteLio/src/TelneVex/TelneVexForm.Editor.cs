using FenreLor;
using GarteLio;
using GarviZo;
using PelleVio;
using PririRen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ToolRegistry;
using ValtaVel;
using Accelerators = TelneVex.Resources.accelerators;
using TelneVexResources = ObtaNor.TelneVex.Properties.Resources;

namespace TelneVex
{
  /// <summary>
  /// The editor half of the form: the product menu and tool strip holding the pick tools, the layer
  /// tree, the notes panel, the 3D view, and the layout (.nest) that is opened and saved.
  /// </summary>
  public partial class TelneVexForm
  {
    private MenuStrip productMenu;
    private ToolStripMenuItem toolsMenu;
    private ToolStrip toolStrip;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel statusLabel;
    private ToolStripProgressBar progressBar;
    private SplitContainer split;
    private TreeView layerTree;
    private ListBox notesList;
    private TextBox noteText;
    private List<AbstractPickHandler> pickHandlers = new List<AbstractPickHandler>();
    private TelneVexLayerManager layerManager;
    private HardCopyManager hardCopyManager;
    private NestFile layout = new NestFile();
    private string layoutFilename;
    private Action<Keys> movementHotkeys;
    private PickList picks = new PickList();
    private AbstractPickHandler picksHandler;
    private AbstractPickHandler[] toollessHandlers;
    private BasicPoint lastMousePoint;

    public TelneVexForm()
    {
      this.InitializeComponent();
      this.layerManager = new TelneVexLayerManager();
      this.layerManager.SetInterfaceTree(this.layerTree, this);
      this.layerManager.LayerChanged += (sender, e) => this.Context3DControl.Invalidate(true);
      this.hardCopyManager = new HardCopyManager { Source = this.Context3DControl.D3DView };
      this.CreatePickTools();
      PickToolRegistry.AttachToForm(this);
    }

    /// <summary>
    /// The menu the host shows for this module.
    /// </summary>
    public MenuStrip ProductMenu => this.productMenu;

    private void InitializeComponent()
    {
      this.productMenu = new MenuStrip { Dock = DockStyle.Top };
      ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
      fileMenu.DropDownItems.Add(new ToolStripMenuItem(TelneVexResources.New_Layout, null, (sender, e) => this.NewLayout()));
      fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Open...", null, (sender, e) => this.OpenLayoutDialog()) { ShortcutKeys = Keys.Control | Keys.O });
      fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Save", null, (sender, e) => this.SaveLayoutDialog(false)) { ShortcutKeys = Keys.Control | Keys.S });
      fileMenu.DropDownItems.Add(new ToolStripMenuItem("Save &as...", null, (sender, e) => this.SaveLayoutDialog(true)));
      fileMenu.DropDownItems.Add(new ToolStripSeparator());
      fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Print...", null, (sender, e) => this.hardCopyManager.Print(HardCopyManager.PrintAreaTypes.Both, 1)) { ShortcutKeys = Keys.Control | Keys.P });
      fileMenu.DropDownItems.Add(new ToolStripMenuItem(TelneVexResources.Gallevan_mail, null, (sender, e) => this.hardCopyManager.EMail(HardCopyManager.PrintAreaTypes.Both, 1, null)));
      this.toolsMenu = new ToolStripMenuItem("&Tools");
      this.productMenu.Items.Add(fileMenu);
      this.productMenu.Items.Add(this.toolsMenu);

      this.toolStrip = new ToolStrip { Dock = DockStyle.Top };
      this.statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
      this.progressBar = new ToolStripProgressBar { Visible = false };
      this.statusStrip = new StatusStrip { Dock = DockStyle.Bottom };
      this.statusStrip.Items.Add(this.statusLabel);
      this.statusStrip.Items.Add(this.progressBar);

      // Left: the layer tree above the notes panel; right: the 3D view.
      this.layerTree = new TreeView { Dock = DockStyle.Fill };
      this.notesList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, FormattingEnabled = true };
      this.noteText = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 60 };
      this.notesList.SelectedIndexChanged += (sender, e) => this.noteText.Text = (this.notesList.SelectedItem as GartelioNote)?.Text ?? string.Empty;
      this.noteText.TextChanged += (sender, e) => this.EditSelectedNote(this.noteText.Text);
      this.notesList.Format += (sender, e) => e.Value = ((GartelioNote)e.ListItem).Text;
      GroupBox layersBox = new GroupBox { Text = "Layers", Dock = DockStyle.Fill };
      layersBox.Controls.Add(this.layerTree);
      GroupBox notesBox = new GroupBox { Text = "Notes", Dock = DockStyle.Bottom, Height = 200 };
      notesBox.Controls.Add(this.notesList);
      notesBox.Controls.Add(this.noteText);
      // The reserved-area panel is WPF: where WPF does not load the form has none.
      GroupBox reservedAreasBox = new GroupBox { Text = "Reserved areas", Dock = DockStyle.Bottom, Height = 240, Visible = WpfSupport.WpfLoads };
      if (WpfSupport.WpfLoads)
        this.AddReservedAreaPanel(reservedAreasBox);
      // Right of the 3D view, a scrolling column of the remnant panel (WinForms, whose unit boxes carry a WPF part)
      // and the joint and movement panels over the cut layout's joint (WPF): it stands only where WPF loads.
      GroupBox remnantsBox = new GroupBox { Text = "Remnants", Dock = DockStyle.Top, Height = 472 };
      if (WpfSupport.WpfLoads)
        this.AddRemnantPanel(remnantsBox);
      GroupBox jointBox = new GroupBox { Text = "Joint", Dock = DockStyle.Top, Height = 60 };
      GroupBox movementBox = new GroupBox { Text = "Movement", Dock = DockStyle.Top, Height = 400 };
      Panel panelColumn = new Panel { Dock = DockStyle.Right, Width = 251, AutoScroll = true, Visible = WpfSupport.WpfLoads };
      panelColumn.Controls.Add(movementBox);
      panelColumn.Controls.Add(jointBox);
      panelColumn.Controls.Add(remnantsBox);
      this.Context3DControl = new Context3DControl { Dock = DockStyle.Fill };
      // Sized before the splitter is placed, so the distance holds; docking then sizes it.
      this.split = new SplitContainer { Size = new System.Drawing.Size(800, 600), SplitterDistance = 200, FixedPanel = FixedPanel.Panel1, Dock = DockStyle.Fill };
      this.split.Panel1.Controls.Add(layersBox);
      this.split.Panel1.Controls.Add(notesBox);
      this.split.Panel1.Controls.Add(reservedAreasBox);
      this.split.Panel2.Controls.Add(this.Context3DControl);
      this.split.Panel2.Controls.Add(panelColumn);

      this.Controls.Add(this.split);
      this.Controls.Add(this.toolStrip);
      this.Controls.Add(this.productMenu);
      this.Controls.Add(this.statusStrip);
      // The joint and movement panels read the form (its cut layout, settings and status line), so they come in once it stands.
      if (WpfSupport.WpfLoads)
        this.AddJointAndMovementPanels(jointBox, movementBox);
    }

    /// <summary>
    /// WPF types stay in a method of their own, which runs (and is compiled) only where WPF loads.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddReservedAreaPanel(Control host)
    {
      host.Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = new ReservedAreaProperties { Form = this } });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddJointAndMovementPanels(Control jointHost, Control movementHost)
    {
      JointProperties joint = new JointProperties();
      joint.SetJoint(this.cutLayout.Joint);
      joint.OnJointChanged += changed => this.RequestUpdateboardState();
      jointHost.Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = joint });
      MovementPanelControl movement = new MovementPanelControl { Form = this, DataContext = new MovementPanelViewModel(this) };
      movementHost.Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = movement });
      this.movementHotkeys = movement.ProcessHotkeys;
    }

    /// <summary>
    /// The remnant panel fills its box; its delete goes to DeleteRemnants.
    /// </summary>
    internal void AddRemnantPanel(GroupBox remnantsBox)
    {
      Remnant remnantPanel = new Remnant { Dock = DockStyle.Fill };
      remnantPanel.DeletePolyline += this.DeleteRemnants;
      remnantsBox.Controls.Add(remnantPanel);
    }

    /// <summary>
    /// The remnant panel's delete: the remnants drawn on the panel's slabs go, each slab's own outline stays.
    /// </summary>
    private void DeleteRemnants()
    {
      foreach (NestSlab slab in LayoutOp.Remnants.shapeList.OfType<NestSlab>())
        slab.ContourList.RemoveAll(contour => !contour.IsOuterContour);
      this.Context3DControl.Invalidate(true);
    }

    /// <summary>
    /// Creates the editor's pick handlers and their tools: menu items go in the Tools menu,
    /// buttons in the tool strip. Each tool is registered, and its handler gets the shortcut the
    /// accelerator settings give it.
    /// </summary>
    private void CreatePickTools()
    {
      Accelerators keys = Accelerators.Default;
      PMFlyoutToolstripButton edgeTools = new PMFlyoutToolstripButton();
      PMFlyoutToolstripButton counterTools = new PMFlyoutToolstripButton();
      this.toolStrip.Items.Add(edgeTools);
      this.toolStrip.Items.Add(counterTools);
      this.AddTool(new HorizontalTool.HorizontalPickHandler(), () => new HorizontalTool.HorizontalPickHandler.HorizontalMenuItem(), keys.Horizontal, edgeTools);
      this.AddTool(new PerpendicularTool.PerpendicularPickHandler(), () => new PerpendicularTool.PerpendicularPickHandler.PerpendicularMenuItem(), keys.Perpendicular, edgeTools);
      this.AddTool(new ParallelTool.ParallelPickHandler(), () => new ParallelTool.ParallelPickHandler.ParallelMenuItem(), keys.Parallel, edgeTools);
      this.AddTool(new AlignColinearHandlers.AlignColinearPickHandler(), () => new AlignColinearHandlers.AlignColinearPickHandler.AlignColinearMenuItem(), keys.Colinear, edgeTools);
      this.AddTool(new CommonLine(), () => new CommonLine.CLMI(), keys.CommonLine, edgeTools);
      this.AddTool(new CommonLineBasic(), () => new CommonLineBasic.CommonLineBasicMI(), keys.CommonLineCoLinear, edgeTools);
      this.AddTool(new MoveEdgeHandlers.MoveEdgePickHandler(), () => new MoveEdgeHandlers.MoveEdgePickHandler.CommonLineMenuItem(), Keys.None, edgeTools);
      this.AddTool(new OrientEdgeHandlers.OrientEdgePickHandler(), () => new OrientEdgeHandlers.OrientEdgePickHandler.OrientPartMenuItem(), keys.Orient, edgeTools);
      this.AddTool(new AssignBackSplash(), () => new AssignBackSplash.AssignBackSplashMI(), keys.AssignSplash, counterTools);
      this.AddTool(new AssignBuildUp(), () => new AssignBuildUp.AssignBuildupMI(), keys.AssignBuildup, counterTools);
      this.AddTool(new AssignWaterfallHandler(), () => new AssignWaterfallHandler.GroupWaterfallMenuItem(), keys.AssignWaterfall, counterTools);
      this.AddTool(new CuttingGeometryAssignment.AssignCuttingGeometryPickHandler(), () => new CuttingGeometryAssignment.AssignCuttingGeometryPickHandler.AssignCuttingGeometryMenuItem(), Keys.None, counterTools);
      this.AddTool(new RotateCounterHandlers.RotateCounterPickHandler(), () => new RotateCounterHandlers.RotateCounterPickHandler.Rotate90MenuItem(), keys.Rotate90, counterTools);
      this.AddTool(new RotateClockWisePickHandler(), () => new RotateClockWisePickHandler.PMRotateClockWiseToolStripMenuItem(), keys.Rotate180, counterTools);
      this.AddTool(new RotateConterClockWisePickHandler(), () => new RotateConterClockWisePickHandler.PMRotateConterClockWiseToolStripMenuItem(), keys.RotateCCW, counterTools);
      this.AddTool(new CounterTools.CounterPickHandler(), () => new CounterTools.CounterPickHandler.DeleteCounterMenuItem(), keys.DeleteCounters, counterTools);
      this.AddTool(new FillHoleHandler(), () => new FillHoleHandler.HoleToPartMenuItem(), keys.ConvertHoleToPart, counterTools);
      EditNotesPickHandler notes = new EditNotesPickHandler();
      this.AddTool(notes, new EditNotesPickHandler.NotesMenuItem(), keys.AddNote);
      this.AddTool(notes, new EditNotesPickHandler.NotesButton(), keys.AddNote);
      LocationMarkPickHandler locationMarks = new LocationMarkPickHandler();
      this.AddTool(locationMarks, new LocationMarkPickHandler.PickHandlerMenuItem(), Keys.None);
      this.AddTool(locationMarks, new LocationMarkPickHandler.PickHandlerButton(), Keys.None);
      this.AddTool(new PrimimaticPickHandler(), new PrimimaticPickHandler.PickHandlerButton(), keys.AddReservedArea);
      this.AddTool(new SelectReservedAreaPickHandler(), new SelectReservedAreaPickHandler.PMChangeReservedToolStripButton(), Keys.None);
      PickToolRegistry.CollectHandlers(this, ref this.pickHandlers);
      // The handlers that work without a tool of their own: moving slabs, picking material and
      // the plain pointer; with no tool current, a press in the view goes to the first that takes what it picks.
      this.toollessHandlers = new AbstractPickHandler[] { new MoveSlabPickHandler(), new MaterialSelection.SelectMaterialPickHandler(), new TelneVexHandler.TelneVexPickHandler() };
      foreach (AbstractPickHandler handler in this.toollessHandlers)
      {
        handler.PMForm = this;
        this.pickHandlers.Add(handler);
      }
    }

    /// <summary>
    /// A tool folder's command: its menu item goes in the Tools menu, and another item of the same
    /// class, on the same handler, in the tool strip's fly-out.
    /// </summary>
    private void AddTool(AbstractPickHandler handler, Func<PMToolStripMenuItem> newItem, Keys shortcut, PMFlyoutToolstripButton flyout)
    {
      this.AddTool(handler, newItem(), shortcut);
      this.AddTool(handler, newItem(), shortcut, flyout.DropDownItems);
    }

    private void AddTool(AbstractPickHandler handler, PMTool tool, Keys shortcut, ToolStripItemCollection items = null)
    {
      handler.PMForm = this;
      handler.Shortcut = shortcut;
      tool.PMForm = this;
      tool.PickHandler = handler;
      ToolStripItem item = (ToolStripItem)tool;
      // an item without text of its own shows the handler's public name, else its command name
      if (string.IsNullOrEmpty(item.Text))
        item.Text = string.IsNullOrEmpty(handler.CommandNamePublic) ? handler.CommandName : handler.CommandNamePublic;
      if (items != null)
        items.Add(item);
      else if (item is ToolStripMenuItem)
        this.toolsMenu.DropDownItems.Add(item);
      else
        this.toolStrip.Items.Add(item);
      PickToolRegistry.RegisterTool(tool);
    }

    /// <summary>
    /// A tool's click: the picks made so far are dropped, the current tool leaves its mode, and the
    /// clicked one enters its own unless it was the current one.
    /// </summary>
    public void ActivateTool(PMTool tool)
    {
      this.picks.Clear();
      AbstractPickHandler current = PickToolRegistry.GetCurrentHandler();
      if (current != null)
        PickToolRegistry.DeactivateHandler(current);
      if (current != tool.PickHandler)
        PickToolRegistry.ActivateHandler(tool.PickHandler);
    }

    /// <summary>
    /// The current pick handler, or null.
    /// </summary>
    public AbstractPickHandler CurrentHandler => PickToolRegistry.GetCurrentHandler();

    /// <summary>
    /// The view's mouse goes to the current tool, or with none to the first handler without a tool
    /// of its own whose first step takes the pick (a slab or a part takes up the slab to drag; the
    /// plain pointer takes the rest): a left press picks what lies under the cursor (picks left
    /// from another tool are dropped first), a move hands the tool how far the mouse went on the
    /// layout, and a release ends what the tool was doing (such as a drag).
    /// </summary>
    private void JoinViewToTools(D3DView view)
    {
      if (view == null)
        return;
      view.MouseButtonDown += (sender, e) =>
      {
        this.lastMousePoint = view.GetWorldCoordinate(new BasicPoint(e.X, e.Y));
        if (e.Button != MouseButtons.Left || this.lastMousePoint == null)
          return;
        AbstractPickHandler handler = this.CurrentHandler ?? this.toollessHandlers.First(h => { Pick pick = this.PickAt(view, this.lastMousePoint, h); return h.CheckPickConstraints(ref pick, 0); });
        if (this.picksHandler != handler)
          this.picks.Clear();
        this.picksHandler = handler;
        this.picks.AddPick(this.PickAt(view, this.lastMousePoint, handler));
        handler.HandlePick(this.picks);
      };
      view.OnMouseMoved += (sender, e) =>
      {
        BasicPoint point = view.GetWorldCoordinate(new BasicPoint(e.X, e.Y));
        AbstractPickHandler handler = this.CurrentHandler ?? this.picksHandler;
        if (handler != null && this.lastMousePoint != null && point != null && handler.MouseMove(this.picks, view, point - this.lastMousePoint))
          view.Invalidate();
        this.lastMousePoint = point;
      };
      view.MouseButtonUp += (sender, e) =>
      {
        AbstractPickHandler handler = this.CurrentHandler ?? this.picksHandler;
        if (handler != null && handler.MouseUp(this.picks, view, e.Button == MouseButtons.Right))
          view.Invalidate();
      };
    }

    /// <summary>
    /// The pick at a layout point for a tool: the element of the layout's contours nearest the
    /// point within the pick tolerance (never less than the pixel under the cursor; a point inside
    /// a contour is on it; of contours as near, the later one, a part over its slab, wins), at its
    /// parameter there, with its contour as the picked object (for the tools that take a contour);
    /// over them, the geometry the tool makes pickable (the select tool's reserved areas) that
    /// holds the point, as the picked object. The picks' owner becomes the contour list of the
    /// picked part's slab, which a tool that removes what was picked removes it from; a slab's own
    /// outline is in no such list. A tool on parts (its pick a contour or a line: it turns, moves
    /// or marks a part) never takes a slab's outline, which moves with its parts by a drag with no
    /// tool. Away from every contour the pick holds only the point.
    /// </summary>
    private Pick PickAt(D3DView view, BasicPoint point, AbstractPickHandler handler)
    {
      BasicPickVector ray = new BasicPickVector(point, point + view.GetPickLine().Direction);
      double limit = Math.Max(PublicSettings.CurrentPickTolerance * handler.PickToleranceMultiplier, view.GetPixelSize());
      Pick pick = new Pick(ray) { worldPosition = point };
      bool partsOnly = !this.toollessHandlers.Contains(handler) && handler.Constraints?.FirstOrDefault()?.Any(type => type == typeof(Contour) || type == typeof(BasicLine)) == true;
      foreach (NestSlab slab in this.layout.slabs)
      {
        foreach (NestContour contour in slab.ContourList)
        {
          IBasicGeometry entity = contour.PickEntity(ray, false, out double distance);
          bool inside = contour.Contains(point);
          if (entity == null || (partsOnly && contour.IsOuterContour) || (!inside && distance > limit))
            continue;
          limit = Math.Min(limit, distance);
          BasicPoint at = point;
          pick = new Pick(entity, entity.GetParameter(ref at, true), null, ray, 0) { unknownObject = contour, worldPosition = point };
          this.picks.Owner = contour.IsOuterContour ? null : slab.ContourList;
        }
      }
      if (handler is IInteractiveGeometryModel model && model.InteractiveGeometry != null)
      {
        foreach (IInteractiveGeometry geometry in model.InteractiveGeometry.AsReadOnly())
        {
          if (geometry.HitTest(ray).Valid)
            pick = new Pick(geometry, -1, ray, 0) { worldPosition = point };
        }
      }
      return pick;
    }

    /// <summary>
    /// A key from the host: Escape leaves the current tool; a key the current tool takes (a note's
    /// text, O turning a part over; the tool reads Shift itself) goes to it; else a handler's
    /// shortcut activates its tool; another goes to the movement panel's hotkeys. Returns whether
    /// a command took the key.
    /// </summary>
    public bool KeyCommand(Keys key)
    {
      // A key typed in the notes panel is the note's text only.
      if (this.noteText.Focused)
        return false;
      if (key == Keys.Escape && this.CurrentHandler != null)
      {
        PickToolRegistry.DeactivateHandler(this.CurrentHandler);
        return true;
      }
      if (this.CurrentHandler != null && this.CurrentHandler.ProcessKey(key & ~Keys.Shift, this.picks, default(FenreLor.Pick)))
        return true;
      AbstractPickHandler handler = this.pickHandlers.FirstOrDefault(h => h.Shortcut != Keys.None && h.Shortcut == key && h.AcceptShortcut(key & Keys.KeyCode, key & Keys.Modifiers));
      PMTool tool = handler == null ? null : PickToolRegistry.FindToolForHandler(handler);
      if (tool == null)
      {
        this.movementHotkeys?.Invoke(key);
        return false;
      }
      this.ActivateTool(tool);
      return true;
    }

    private void NewLayout()
    {
      this.ShowLayout(new NestFile(), null);
    }

    /// <summary>
    /// Puts the given layout in place of the current one; the placed reserved areas, the picks
    /// and the notes shown are those of the new layout.
    /// </summary>
    private void ShowLayout(NestFile next, string filename)
    {
      this.layout.Dispose();
      this.layout = next;
      this.layoutFilename = filename;
      this.generatedReservedAreas.Clear();
      this.picks.Clear();
      this.CurrentHandler?.EnterToolMode();
      this.RefreshNotes();
      this.SetStatusText(Path.GetFileName(filename) ?? string.Empty);
    }

    private string LayoutFilter => "TelneVex nest files (*" + TelneVexCreator.Extension + ")|*" + TelneVexCreator.Extension;

    private void OpenLayoutDialog()
    {
      using (OpenFileDialog dialog = new OpenFileDialog { Filter = this.LayoutFilter })
      {
        if (dialog.ShowDialog(this) == DialogResult.OK && !this.OpenLayout(dialog.FileName))
          MessageBox.Show(this, TelneVexResources.There_was_a_problem_while_tryi, TelneVexResources._Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void SaveLayoutDialog(bool saveAs)
    {
      string filename = this.layoutFilename;
      if (saveAs || filename == null)
      {
        using (SaveFileDialog dialog = new SaveFileDialog { Filter = this.LayoutFilter, DefaultExt = TelneVexCreator.Extension })
        {
          if (dialog.ShowDialog(this) != DialogResult.OK)
            return;
          filename = dialog.FileName;
        }
      }
      if (!this.SaveLayout(filename))
        MessageBox.Show(this, TelneVexResources.Failed_to_save_the_layout, TelneVexResources._Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Reads a .nest layout into the editor; false (the open layout stays) when the file is
    /// missing or is no layout.
    /// </summary>
    public bool OpenLayout(string filename)
    {
      if (!File.Exists(filename))
        return false;
      NestFile restored = new NestFile();
      try
      {
        using (Stream source = File.OpenRead(filename))
        {
          this.SetStatusText(TelneVexResources.The_layout_is_loading);
          if (!restored.Restore(source, this.Context3DControl.D3DView, null, false, false, this))
            return false;
        }
      }
      catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is InvalidDataException || ex is UnauthorizedAccessException)
      {
        Trace.WriteLine(ex);
        this.SetStatusText(Path.GetFileName(this.layoutFilename) ?? string.Empty);
        this.Report(100);
        return false;
      }
      // the layout's saw becomes the nest's (the saw the movement panel chooses)
      if (restored.SawParameters != null)
        this.Nest.SawType = restored.SawParameters;
      this.ShowLayout(restored, filename);
      return true;
    }

    /// <summary>
    /// The saved layout arrangements of a job, the newest first (the first is the job's layout).
    /// </summary>
    public static IQueryable<ServiceContracts.CTD_LayoutJobItem> JobLayoutQuery(ServiceContracts.GallevanDBDataContext database, Guid jobId)
    {
      return database.CTD_LayoutJobItems.Where(arrangement => arrangement.GX_JobID == jobId).OrderByDescending(arrangement => arrangement.UpdatedOn);
    }

    /// <summary>
    /// The layout file of a job item: the .nest named after the item in the item's folder of the job.
    /// </summary>
    public static string JobLayoutFile(ServiceContracts.GallevanDBDataContext database, GarteLio.GallevanDatabase.JobItem item)
    {
      return Path.Combine(database.GetJobItemDirectory(item), item.JobItemID + TelneVexCreator.Extension);
    }

    /// <summary>
    /// Reads the layout of a job (its newest layout arrangement) into the editor; false (the open
    /// layout stays) when the job has none or its file cannot be read.
    /// </summary>
    public bool OpenJobLayout(ServiceContracts.GallevanDBDataContext database, Guid jobId)
    {
      ServiceContracts.CTD_LayoutJobItem arrangement = JobLayoutQuery(database, jobId).FirstOrDefault();
      if (arrangement == null)
        return false;
      GarteLio.GallevanDatabase.JobItem item = database.JobItems.Single(jobItem => jobItem.JobItemID == arrangement.GX_ItemID);
      item.Job = database.Jobs.Single(job => job.JobID == jobId);
      return this.OpenLayout(JobLayoutFile(database, item));
    }

    /// <summary>
    /// Writes the layout, slabs included and the nest's saw as its saw, to the given file.
    /// </summary>
    public bool SaveLayout(string filename)
    {
      this.layout.SawParameters = this.Nest.SawType;
      using (FileHelper fileHelper = new FileHelper())
      {
        if (!this.layout.Save(fileHelper, filename, this, true))
          return false;
      }
      this.layoutFilename = filename;
      this.SetStatusText(Path.GetFileName(filename));
      return true;
    }

    /// <summary>
    /// The notes panel lists the layout's notes; the text box edits the selected one.
    /// </summary>
    public void RefreshNotes()
    {
      this.notesList.BeginUpdate();
      this.notesList.Items.Clear();
      foreach (GartelioNote note in this.layout.notes)
        this.notesList.Items.Add(note);
      this.notesList.EndUpdate();
      this.noteText.Text = string.Empty;
    }

    private void EditSelectedNote(string text)
    {
      if (this.notesList.SelectedItem is GartelioNote note && note.Text != text)
      {
        note.Text = text;
        this.notesList.Items[this.notesList.SelectedIndex] = note;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.layerManager?.Dispose();
        this.layout?.Dispose();
        // the registry is shared by the process: a closed editor's tools leave it
        this.pickHandlers.ForEach(PickToolRegistry.RemoveHandler);
      }
      base.Dispose(disposing);
    }
  }
}
