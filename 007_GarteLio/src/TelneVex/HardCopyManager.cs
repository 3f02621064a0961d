using Imaging;
using PririRen;
using RenveNex;
using ValtaVel;
using ZENTAREN;
using PelleVio;
using GarteLio;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace TelneVex
{
  public partial class HardCopyManager
  {
    /// <summary>
    /// Which part of the view a print, JPG or e-mail takes.
    /// </summary>
    public enum PrintAreaTypes
    {
      Both,
    }

    private int quality;

    /// <summary>
    /// Starts true and is only changed through the private GeneratingPages setter, so outside code
    /// sees true until that setter runs.
    /// </summary>
    private bool generatingPages = true;
    
    public D3DView Source { get; set; }

    public ContourManager Contours { get; set; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSnapshotProgress(uint percent)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenPrintSaveJPGForm(PMPrintForm.ExportMode eMode, ContourManager contourManager)
    {
      // The contours go along with the print or export. No paper size cap and no slab list is
      // known here (ContourManager names no slabs): the form gets none.
      Contours = contourManager;
      using (var form = new PMPrintForm(this, eMode, int.MaxValue, int.MaxValue, new List<string>()))
        form.ShowDialog();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Print(
      HardCopyManager.PrintAreaTypes printAreaType,
      int quality,
      bool clearPrinterSettings = false)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string SaveApprovalSheet(bool useIso)
    {
      return (string) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveJPG(
      HardCopyManager.PrintAreaTypes printAreaType,
      int screenQuality,
      ImageOptimizer optimizer)
    {
      // The capture of the asked area is optimised in the JPG saver (quality, maximum size) and
      // saved where the user says.
      Bitmap capture = GetScreenCapture(printAreaType, screenQuality);
      if (capture == null)
        return;
      using (var dialog = new JPGSaverDialog(optimizer))
      {
        dialog.SourceImage = new EditableBitmap(capture);
        optimizer.Source = dialog.SourceImage;
        if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || optimizer.Optimized == null)
          return;
        optimizer.Optimized.Save(dialog.FileDlgFileName);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EMail(
      HardCopyManager.PrintAreaTypes printAreaType,
      int quality,
      ImageOptimizer optimizer)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap GetThumbnailOfScreen()
    {
      return (Bitmap) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap GetScreenCapture(
      HardCopyManager.PrintAreaTypes type = HardCopyManager.PrintAreaTypes.Both,
      int quality = 1)
    {
      return (Bitmap) null;
    }

    public bool GeneratingPages
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.generatingPages;
      [MethodImpl(MethodImplOptions.NoInlining)] private set => this.generatingPages = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SnapshotProgress(uint percent) => Trace.WriteLine(percent.ToString());

    public int Quality
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.quality;
      // Private setter, so quality can change only inside this class; Print, SaveJPG and EMail
      // receive their own quality argument and do not store it here.
      [MethodImpl(MethodImplOptions.NoInlining)] private set => this.quality = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PrepareCapture(bool flag, int value)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CapturePages(bool flag, int value, bool option = false)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StoreCapture(bool flag, Bitmap image)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PreparePages(bool flag, int value)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CaptureScreen(int value, bool option = false)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CaptureArea(
      HardCopyManager.PrintAreaTypes areaType,
      int value,
      bool option = false)
    {
    }
  }
}
