/*
 * Manages five overlay layers and mirrors their visibility in an optional TreeView. The
 * constructor creates each layer with a colour, name, tool tip and quick help, sets its visibility
 * and subscribes to its change event. Any change then resyncs the tree checks and raises
 * LayerChanged. SetInterfaceTree wires the tree's click, check and hover events and builds one
 * node per layer. Dispose unhooks those events and marks the manager disposed, after which every
 * Visible getter reads false while the layers keep their own state.
 */
using RenveNex;
using CalvoTia;
using PelleVio;
using static PelleVio.HelpSystem;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TelneVex
{
  /// <summary>
  /// Exposes five overlay layers and a visibility flag for each; the layer properties return the
  /// fields created in the constructor and never null. All start shown, or all hidden with defaultAllOff.
  /// </summary>
  public sealed class TelneVexLayerManager : LayerManager, IDisposable
  {
    /// <summary>
    /// Set to true only by ReleaseResources; the five Visible getters test it before reading their
    /// layer.
    /// </summary>
    private bool disposedValue;
    private SimpleVisibilityLayer notesLayer;
    private SimpleVisibilityLayer lockedPartsLayer;
    private SimpleVisibilityLayer markupLayer;
    private SimpleVisibilityLayer unusableAreasLayer;
    private SimpleVisibilityLayer enhancementLayer;
    /// <summary>
    /// Null until SetInterfaceTree and again after Dispose; BuildTree and UpdateTreeChecks do
    /// nothing while it is null.
    /// </summary>
    private TreeView tree;
    /// <summary>
    /// May be null, in which case hovering over a node shows no text.
    /// </summary>
    private IQuickHelpDisplay quickHelp;

    public SimpleVisibilityLayer NotesLayer
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.notesLayer;
    }

    public SimpleVisibilityLayer LockedPartsLayer
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.lockedPartsLayer;
    }

    public SimpleVisibilityLayer MarkupLayer
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.markupLayer;
    }

    public SimpleVisibilityLayer UnusableAreasLayer
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.unusableAreasLayer;
    }

    public SimpleVisibilityLayer EnhancementLayer
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.enhancementLayer;
    }

    public bool NotesVisible
    {
      // A layer shows while the manager is not disposed and the layer itself is visible.
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.NotesLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible(this.NotesLayer, value);
    }

    public bool LockedPartsVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.LockedPartsLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible(this.LockedPartsLayer, value);
    }

    public bool MarkupVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.MarkupLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible(this.MarkupLayer, value);
    }

    public bool UnusableAreasVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.UnusableAreasLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible(this.UnusableAreasLayer, value);
    }

    public bool EnhancementVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.EnhancementLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible(this.EnhancementLayer, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetLayerVisible(Layer layer, bool visible)
    {
      // Only the layer itself is changed here; the tree and LayerChanged follow through the
      // OnVisibleChanged handler hooked in the constructor, not through this method.
      layer.Visible = visible;
    }

    /// <summary>
    /// The tree shows one checked node per layer; clicking a node toggles its layer, resting on it
    /// shows the layer's quick help.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetInterfaceTree(TreeView tree, IQuickHelpDisplay quickHelp)
    {
      this.tree = tree;
      this.quickHelp = quickHelp;
      // Check boxes carry the Checked state that Tree_AfterCheck maps to layer visibility; node
      // tool tips show each layer's ToolTip.
      tree.CheckBoxes = true;
      tree.ShowNodeToolTips = true;
      // These three handlers are the ones ReleaseResources removes; the nodes are built after the
      // wiring.
      tree.NodeMouseClick += this.Tree_NodeMouseClick;
      tree.AfterCheck += this.Tree_AfterCheck;
      tree.NodeMouseHover += this.Tree_NodeMouseHover;
      this.BuildTree();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnLayerChanged(object sender, EventArgs e)
    {
      // The tree is updated first, so node checks already match the layers when LayerChanged
      // subscribers react.
      this.UpdateTreeChecks();
      this.LayerChanged?.Invoke(sender, e);
    }

    /// <summary>
    /// Raised when a layer is shown or hidden, so the view can redraw.
    /// </summary>
    public event EventHandler LayerChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Tree_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
    {
      // BuildTree stores the layer in each node's Tag; nodes without a layer Tag are ignored.
      if (e.Node.Tag is Layer layer)
        this.quickHelp?.SetStatusText(layer.QuickHelp);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TelneVexLayerManager(bool defaultAllOff = false)
    {
      // Not disposed until Dispose runs.
      this.disposedValue = false;
      // All five layers get the same LayerVision arguments except the colour: yellow, red, orange,
      // black and white in turn.
      this.notesLayer = new SimpleVisibilityLayer(new LayerVision(false, Color.Yellow, true));
      this.lockedPartsLayer = new SimpleVisibilityLayer(new LayerVision(false, Color.Red, true));
      this.markupLayer = new SimpleVisibilityLayer(new LayerVision(false, Color.Orange, true));
      this.unusableAreasLayer = new SimpleVisibilityLayer(new LayerVision(false, Color.Black, true));
      this.enhancementLayer = new SimpleVisibilityLayer(new LayerVision(false, Color.White, true));
      // Name becomes the node text, ToolTip the node tool tip, and QuickHelp the status text shown
      // on hover.
      SetLayerText(this.notesLayer, "Notes", ObtaNor.TelneVex.Properties.Resources.Toggle_note_visibility, ObtaNor.TelneVex.Properties.Resources.Notes_The_notes_layer_is_only_);
      SetLayerText(this.lockedPartsLayer, "Locked parts", ObtaNor.TelneVex.Properties.Resources.Toggle_bump_margin_visibility, ObtaNor.TelneVex.Properties.Resources.Bump_Margin_When_visible_allow);
      SetLayerText(this.markupLayer, "Mark-up", ObtaNor.TelneVex.Properties.Resources.Toggle_mark_up_layer_visibilit, ObtaNor.TelneVex.Properties.Resources.Mark_up_The_mark_up_layer_is_o);
      SetLayerText(this.unusableAreasLayer, "Unusable areas", ObtaNor.TelneVex.Properties.Resources.Toggle_unusable_area_visibilit, ObtaNor.TelneVex.Properties.Resources.Unusable_area_The_unusable_are);
      SetLayerText(this.enhancementLayer, "Image enhancement", ObtaNor.TelneVex.Properties.Resources.Applying_image_enhancement, ObtaNor.TelneVex.Properties.Resources.Image_enhancement_controls_Con);
      // Layers builds a fresh array on each read, in the order the tree shows them.
      foreach (SimpleVisibilityLayer layer in this.Layers)
      {
        // Visibility is set before the handler is attached, so this initial setting raises no
        // LayerChanged.
        layer.Visible = !defaultAllOff;
        // The handler ignores the visible argument; UpdateTreeChecks reads each layer's Visible
        // again.
        layer.OnVisibleChanged += (sender, visible) => this.OnLayerChanged(sender, EventArgs.Empty);
      }
    }

    private static void SetLayerText(Layer layer, string name, string toolTip, string quickHelp)
    {
      layer.Name = name;
      layer.ToolTip = toolTip;
      layer.QuickHelp = quickHelp;
    }

    /// <summary>
    /// The five layers in the order the tree shows them.
    /// </summary>
    private SimpleVisibilityLayer[] Layers => new[] { this.notesLayer, this.lockedPartsLayer, this.markupLayer, this.unusableAreasLayer, this.enhancementLayer };

    /// <summary>
    /// Bounds covers the node's label, so a click at X 10 when the label starts at 30 falls on the
    /// check box or indent and is left to the tree.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      // A click on a node's text turns its check; one on the check box the tree turns itself.
      if (e.Node.Tag is Layer && e.X >= e.Node.Bounds.Left)
        e.Node.Checked = !e.Node.Checked;
    }

    /// <summary>
    /// The inequality stops a loop: when UpdateTreeChecks sets a node after a layer change, the
    /// layer already matches and is not set again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
    {
      // The layer follows its node's check, by mouse or by the space key.
      if (e.Node.Tag is Layer layer && layer.Visible != e.Node.Checked)
        this.SetLayerVisible(layer, e.Node.Checked);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateTreeChecks()
    {
      if (this.tree == null)
        return;
      // Only top-level nodes are visited, which are the only nodes BuildTree adds.
      foreach (TreeNode node in this.tree.Nodes)
      {
        // Comparing first avoids setting Checked, and so raising AfterCheck, when node and layer
        // already agree.
        if (node.Tag is Layer layer && node.Checked != layer.Visible)
          node.Checked = layer.Visible;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuildTree()
    {
      // Without an attached tree there is nothing to build, so calls before SetInterfaceTree or
      // after Dispose return at once.
      if (this.tree == null)
        return;
      // BeginUpdate and EndUpdate hold off redrawing while the nodes are replaced; Clear also
      // removes any nodes added elsewhere.
      this.tree.BeginUpdate();
      this.tree.Nodes.Clear();
      foreach (SimpleVisibilityLayer layer in this.Layers)
        this.tree.Nodes.Add(new TreeNode(layer.Name) { Tag = layer, ToolTipText = layer.ToolTip, Checked = layer.Visible });
      this.tree.EndUpdate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      // Passes true, so an attached tree has its handlers removed.
      this.ReleaseResources(true);
    }

    public bool Disposed
    {
      // The only read of disposedValue that is not negated; Dispose sets it.
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.disposedValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReleaseResources(bool disposing)
    {
      // Every call after the first returns here and does nothing.
      if (this.disposedValue)
        return;
      if (disposing && this.tree != null)
      {
        this.tree.NodeMouseClick -= this.Tree_NodeMouseClick;
        this.tree.AfterCheck -= this.Tree_AfterCheck;
        this.tree.NodeMouseHover -= this.Tree_NodeMouseHover;
        // Dropping the tree makes later layer changes skip tree syncing; the layers' own
        // OnVisibleChanged handlers stay attached, so LayerChanged can still be raised.
        this.tree = null;
      }
      // Set whether or not a tree was attached, so the Visible getters read false from here on.
      this.disposedValue = true;
    }
  }
}
