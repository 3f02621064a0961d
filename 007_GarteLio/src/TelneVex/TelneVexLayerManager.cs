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
      // A layer shows while the manager is not disposed and the layer itself is visible.
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.NotesLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.NotesLayer, value);
    }

    public bool LockedPartsVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.LockedPartsLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.LockedPartsLayer, value);
    }

    public bool MarkupVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.MarkupLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.MarkupLayer, value);
    }

    public bool UnusableAreasVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.UnusableAreasLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.UnusableAreasLayer, value);
    }

    public bool EnhancementVisible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => !this.disposedValue && this.EnhancementLayer.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.SetLayerVisible((Layer) this.EnhancementLayer, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetLayerVisible(Layer layer, bool visible)
    {
      layer.Visible = visible;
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
      this.disposedValue = true;
    }
  }
}
