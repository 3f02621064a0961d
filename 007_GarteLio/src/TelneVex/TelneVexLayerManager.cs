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
  /// fields created in the constructor and never null.
  /// </summary>
  public sealed class TelneVexLayerManager : LayerManager, IDisposable
  {
    private bool disposedValue;
    private SimpleVisibilityLayer notesLayer;
    private SimpleVisibilityLayer lockedPartsLayer;
    private SimpleVisibilityLayer markupLayer;
    private SimpleVisibilityLayer unusableAreasLayer;
    private SimpleVisibilityLayer enhancementLayer;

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
      // The getter reports only whether the manager has not been disposed; it does not read the
      // notes layer's own visibility, so it stays true after hiding the layer until disposal.
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue;
      // The setter forwards to SetLayerVisible, which has an empty body, so assigning false leaves
      // the layer unchanged.
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.NotesLayer, value);
    }

    public bool LockedPartsVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.LockedPartsLayer, value);
    }

    public bool MarkupVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.MarkupLayer, value);
    }

    public bool UnusableAreasVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.UnusableAreasLayer, value);
    }

    public bool EnhancementVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.EnhancementLayer, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetLayerVisible(Layer layer, bool visible)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetInterfaceTree(TreeView tree, IQuickHelpDisplay quickHelp) => this.BuildTree();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnLayerChanged(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Tree_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TelneVexLayerManager(bool defaultAllOff = false)
    {
      // Set explicitly before the layers exist so every *Visible getter reads true from
      // construction onward.
      this.disposedValue = false;
      // All five layers are built with the same flags and differ only in colour: yellow notes, red
      // locked parts, orange markup, black unusable areas, white enhancement.
      this.notesLayer = new SimpleVisibilityLayer((IVision) new LayerVision(false, Color.Yellow, true));
      this.lockedPartsLayer = new SimpleVisibilityLayer((IVision) new LayerVision(false, Color.Red, true));
      this.markupLayer = new SimpleVisibilityLayer((IVision) new LayerVision(false, Color.Orange, true));
      this.unusableAreasLayer = new SimpleVisibilityLayer((IVision) new LayerVision(false, Color.Black, true));
      this.enhancementLayer = new SimpleVisibilityLayer((IVision) new LayerVision(false, Color.White, true));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateTreeChecks()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuildTree()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
    }

    public bool Disposed
    {
      // The only read of disposedValue that is not negated; Dispose does not set the field, so
      // this stays false.
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.disposedValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReleaseResources(bool disposing)
    {
    }
  }
}
