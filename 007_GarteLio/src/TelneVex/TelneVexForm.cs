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
    // This version of the form holds no status bar or progress bar, so help text and progress go nowhere.
    public void SetStatusText(string text) { }
    public void Report(uint percent) { }

    /// <summary>
    /// The control that hosts the editor's 3D view.
    /// </summary>
    public Context3DControl Context3DControl { get; set; }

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
