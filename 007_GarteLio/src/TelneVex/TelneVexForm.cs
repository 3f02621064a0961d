using GarviZo;
using static PelleVio.HelpSystem;
using GarteLio;
using System;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TelneVex
{
  /// <summary>
  /// Besides being a user control, it shows quick help and takes progress reports as unsigned
  /// percentages.
  /// </summary>
  public partial class TelneVexForm : UserControl, IQuickHelpDisplay, IProgress<uint>
  {
    /// <summary>
    /// Quick help and status messages show in the status strip.
    /// </summary>
    public void SetStatusText(string text) { this.statusLabel.Text = text; }

    /// <summary>
    /// Progress of long jobs (saving, restoring) shows in the status strip's progress bar.
    /// </summary>
    public void Report(uint percent)
    {
      this.progressBar.Value = (int)Math.Min(percent, 100u);
      this.progressBar.Visible = percent < 100;
    }

    private Context3DControl context3DControl;

    /// <summary>
    /// The control that hosts the editor's 3D view; its view's mouse goes to the current tool.
    /// </summary>
    public Context3DControl Context3DControl
    {
      get { return this.context3DControl; }
      set { this.context3DControl = value; this.JoinViewToTools(value?.D3DView); }
    }

    private struct HitItem
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      public HitItem(BasicPoint location, int index, DynamicSeamGeometry seam)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public HitItem(BasicPoint location, int index, GartelioNote note)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public HitItem(BasicPoint location, int index, NestSlab slab)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public HitItem(BasicPoint location, int index, TargetGeometry target)
      {
      }
    }
  }
}
