using Imaging;
using PririRen;
using RenveNex;
using ValtaVel;
using ZENTAREN;
using PelleVio;
using GarteLio;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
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

    /// <summary>
    /// The last capture of the view; null until one is taken, or where the view has no device.
    /// </summary>
    private Bitmap capture;

    /// <summary>
    /// Side of the square a thumbnail of the screen fits in, in pixels.
    /// </summary>
    private const int ThumbnailSize = 256;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSnapshotProgress(uint percent)
    {
      this.SnapshotProgress(percent);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenPrintSaveJPGForm(PMPrintForm.ExportMode eMode, ContourManager contourManager)
    {
      // The contours go along with the print or export. The form gets no paper size cap and no
      // slab list (ContourManager names no slabs).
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
      this.CapturePages(true, quality);
      if (this.capture == null)
        return;
      using (PrintDocument document = new PrintDocument())
      {
        if (clearPrinterSettings)
          document.PrinterSettings = new PrinterSettings();
        document.DefaultPageSettings.Landscape = this.capture.Width > this.capture.Height;
        document.PrintPage += (sender, e) => e.Graphics.DrawImage(this.capture, FitInto(this.capture.Size, e.MarginBounds));
        document.Print();
      }
    }

    /// <summary>
    /// The approval sheet: the capture of the view under a line with the date (ISO 8601 with
    /// useIso, else the current culture's), saved as a PNG in the temporary folder. Returns its
    /// path, or null when there is no capture.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string SaveApprovalSheet(bool useIso)
    {
      Bitmap view = this.GetScreenCapture();
      if (view == null)
        return null;
      const int header = 40;
      string date = useIso ? DateTime.Now.ToString("yyyy-MM-dd") : DateTime.Now.ToShortDateString();
      string path = Path.Combine(Path.GetTempPath(), "ApprovalSheet " + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png");
      using (Bitmap sheet = new Bitmap(view.Width, view.Height + header))
      using (Graphics graphics = Graphics.FromImage(sheet))
      using (Font font = new Font(FontFamily.GenericSansSerif, 14))
      {
        graphics.Clear(Color.White);
        graphics.DrawString(date, font, Brushes.Black, 8, 8);
        graphics.DrawImage(view, 0, header, view.Width, view.Height);
        sheet.Save(path, ImageFormat.Png);
      }
      return path;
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
    /// <summary>
    /// Attaches the capture, as a JPG in the temporary folder, to a new message of the user's mail
    /// program.
    /// </summary>
    public void EMail(
      HardCopyManager.PrintAreaTypes printAreaType,
      int quality,
      ImageOptimizer optimizer)
    {
      Bitmap view = this.GetScreenCapture(printAreaType, quality);
      if (view == null)
        return;
      string path = Path.Combine(Path.GetTempPath(), "Layout " + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg");
      view.Save(path, ImageFormat.Jpeg);
      MAPI mail = new MAPI();
      mail.AddAttachment(path);
      mail.SendMailPopup(ObtaNor.TelneVex.Properties.Resources.Gallevan_mail, string.Empty, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap GetThumbnailOfScreen()
    {
      Bitmap view = this.GetScreenCapture();
      if (view == null)
        return null;
      Rectangle size = FitInto(view.Size, new Rectangle(0, 0, ThumbnailSize, ThumbnailSize));
      return new Bitmap(view, size.Size);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap GetScreenCapture(
      HardCopyManager.PrintAreaTypes type = HardCopyManager.PrintAreaTypes.Both,
      int quality = 1)
    {
      this.CaptureArea(type, quality);
      return this.capture;
    }

    /// <summary>
    /// The largest rectangle of the image's proportions that fits, centred, in the bounds.
    /// </summary>
    private static Rectangle FitInto(Size image, Rectangle bounds)
    {
      double scale = Math.Min((double) bounds.Width / image.Width, (double) bounds.Height / image.Height);
      int width = (int) (image.Width * scale);
      int height = (int) (image.Height * scale);
      return new Rectangle(bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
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
      // Private setter, so quality can change only inside this class; a capture stores the
      // quality it was taken at.
      [MethodImpl(MethodImplOptions.NoInlining)] private set => this.quality = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PrepareCapture(bool generatingPages, int quality)
    {
      this.Quality = quality;
      this.GeneratingPages = generatingPages;
    }

    /// <summary>
    /// The pages of a print are the capture of the whole view.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CapturePages(bool generatingPages, int quality, bool option = false)
    {
      this.PreparePages(generatingPages, quality);
      this.CaptureScreen(quality, option);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StoreCapture(bool captureDone, Bitmap image)
    {
      if (image != this.capture)
        this.capture?.Dispose();
      this.capture = image;
      this.GeneratingPages = !captureDone;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PreparePages(bool generatingPages, int quality)
    {
      this.PrepareCapture(generatingPages, quality);
    }

    /// <summary>
    /// The view draws its layout into a bitmap through its Direct3D device (the host call);
    /// without a device there is no capture.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CaptureScreen(int value, bool option = false)
    {
      this.StoreCapture(true, this.Source?.GetNestSnapshot(this.OnSnapshotProgress, value));
    }

    /// <summary>
    /// Both (the only area) takes the whole view.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CaptureArea(
      HardCopyManager.PrintAreaTypes areaType,
      int value,
      bool option = false)
    {
      this.PrepareCapture(true, value);
      this.CaptureScreen(value, option);
    }
  }
}
