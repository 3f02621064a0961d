using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalviNia;
using GarteLio;
using GarteLio.GallevanDatabase;
using GarviZo.Unit;
using Imaging;
using SlabMaker.Properties;
using Slab = GarteLio.GallevanDatabase.Slab;

namespace SlabMaker {
	/// <summary>
	/// The Slab Maker product's main form, the user interface SlabMakerCreator hands to the host:
	/// a tool strip that opens a slab picture (OpenPicture) and shows the trace palette (TraceToolsDialog).
	/// The picture becomes a traced slab, shown here, that the palette's tools edit; each slab made
	/// is handed to the layout.
	/// </summary>
	public partial class SlabMakerForm : UserControl {
		/// <summary>
		/// Hands the slab files made here to the host, which saves them into a layout.
		/// </summary>
		public delegate void SaveSlabsToLayout(string[] slabFiles);

		private readonly SaveSlabsToLayout saveSlabsToLayout;
		private readonly TraceToolsDialog traceTools = new TraceToolsDialog();
		private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
		// Made with the first slab, so the slab type (which carries a WPF thumbnail) loads only then.
		private List<Slab> slabs;
		private FENDETOCameraServiceController camera;

		public SlabMakerForm(SaveSlabsToLayout layoutSaver) {
			saveSlabsToLayout = layoutSaver;
			ToolStrip tools = new ToolStrip { Dock = DockStyle.Top };
			tools.Items.Add("Open Picture", null, (sender, e) => OpenPicture());
			tools.Items.Add("Trace Tools", null, (sender, e) => traceTools.IsVisible = !traceTools.IsVisible);
			picture.MouseDown += Picture_MouseDown;
			Controls.Add(picture);
			Controls.Add(tools);
			traceTools.TraceToolChanged += TraceToolChanged;
			// the palette goes with the form when another product takes the window
			ParentChanged += (sender, e) => traceTools.IsVisible &= null != Parent;
		}

		/// <summary>
		/// The source the user last chose for the slab picture.
		/// </summary>
		public OpenPicture.ButtonSelected PictureSource { get; private set; }

		/// <summary>
		/// The calibration photos are corrected with; until one is chosen, the simple calibration.
		/// </summary>
		public CalibrationData2 Calibration { get; set; } = new CalibrationData2(null, CalibrationData2.Stages.Stage0);

		/// <summary>
		/// The slabs made here, the last one shown and edited.
		/// </summary>
		public IList<Slab> Slabs => (slabs ?? new List<Slab>()).AsReadOnly();

		public Slab CurrentSlab => slabs == null || slabs.Count == 0 ? null : slabs[slabs.Count - 1];

		/// <summary>
		/// A photo (a bitmap file or the camera's) is calibrated; a standard picture is already
		/// calibrated, at 100 dots per inch.
		/// </summary>
		private void OpenPicture() {
			using (OpenPicture dialog = new OpenPicture()) {
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				PictureSource = dialog.WhichButton;
			}

			if (PictureSource == SlabMaker.OpenPicture.ButtonSelected.TakePicture) {
				TakePicture();
				return;
			}

			using (OpenFileDialog files = new OpenFileDialog { Filter = "Pictures|*.jpg;*.jpeg;*.png;*.bmp;*.tif;*.tiff|All files|*.*", InitialDirectory = Settings.Default.DirectoryForJPG }) {
				if (files.ShowDialog(this) == DialogResult.OK)
					MakeSlab(new EditableBitmap(files.FileName), PictureSource == SlabMaker.OpenPicture.ButtonSelected.LoadStandard);
			}
		}

		/// <summary>
		/// The camera service (a host) takes the photo and hands it back when it is available.
		/// </summary>
		private void TakePicture() {
			if (null == camera) {
				camera = new FENDETOCameraServiceController(System.Windows.Threading.Dispatcher.CurrentDispatcher);
				camera.OnPhotoAvailable += (sender, e) => BeginInvoke((Action)(() => MakeSlab(null != e.Photo ? new EditableBitmap(e.Photo) : new EditableBitmap(e.Name), false)));
			}
			camera.TakePhoto(false);
		}

		/// <summary>
		/// Makes a slab of the picture: calibrated unless precalibrated, traced, trimmed and with its
		/// origin at its centroid; shows it and hands its file to the layout. A photo the
		/// calibration cannot correct makes no slab.
		/// </summary>
		internal Slab MakeSlab(EditableBitmap source, bool precalibrated) {
			Slab slab = new Slab { SlabID = Guid.NewGuid() };
			slab.SetBitmapAndTrace(source, Calibration, null, Settings.Default.RotatedTable, precalibrated);
			if (!slab.HasValidGeometry()) {
				if (PelleVio.WpfSupport.WpfLoads)
					ShowCalibrationError("The picture could not be calibrated and traced.");
				return null;
			}

			(slabs ?? (slabs = new List<Slab>())).Add(slab);
			if (PelleVio.WpfSupport.WpfLoads)
				AskThickness(slab);
			ShowSlab();
			saveSlabsToLayout?.Invoke(new[] { StorageProvider.GetResourcePath(slab.StoragePath, slab.StoragePathExtraData) });
			return slab;
		}

		private void ShowCalibrationError(string message) {
			Point center = PointToScreen(new Point(Width / 2, Height / 2));
			new CalibrationErrorWindow(message, center.X, center.Y).ShowDialog();
		}

		private static void AskThickness(Slab slab) {
			D2ThicknessDialog dialog = new D2ThicknessDialog(slab.Thickness);
			if (dialog.ShowDialog() == true)
				slab.Thickness = (Millimeter)dialog.SlabThickness;
		}

		private void ShowSlab() {
			picture.Image = CurrentSlab?.TrimmedBitmap?.ToBitmap();
		}

		/// <summary>
		/// The palette's tools draw on the picture; without a tool the cursor is the arrow.
		/// </summary>
		private void TraceToolChanged(bool changeCursor) {
			picture.Cursor = traceTools.CurrentTraceTool == TraceToolsDialog.SelectedTool.Null ? Cursors.Default : Cursors.Cross;
		}

		private void Picture_MouseDown(object sender, MouseEventArgs e) {
			if (null == picture.Image)
				return;
			// The picture is zoomed to fit, centred in the box.
			float scale = Math.Min((float)picture.ClientSize.Width / picture.Image.Width, (float)picture.ClientSize.Height / picture.Image.Height);
			ApplyTraceTool(new Point((int)((e.X - (picture.ClientSize.Width - picture.Image.Width * scale) / 2) / scale),
				(int)((e.Y - (picture.ClientSize.Height - picture.Image.Height * scale) / 2) / scale)));
		}

		/// <summary>
		/// Applies the chosen trace tool at a pixel of the slab's picture and traces the slab again:
		/// the paint bucket clears the area of like colour (within PaintFillTolerance; with
		/// NonContiguousFill every pixel of that colour), the pencil paints the slab's grey and the
		/// eraser the background in a round brush, and Trace only traces again.
		/// </summary>
		internal void ApplyTraceTool(Point pixel) {
			Slab slab = CurrentSlab;
			EditableBitmap image = slab?.TrimmedBitmap;
			if (null == image || !image.ContainsPoint(pixel.X, pixel.Y))
				return;

			int brush = Settings.Default.rbtnLargeBrushChecked ? Settings.Default.BrushSize : Settings.Default.BrushSizeSmall;
			switch (traceTools.CurrentTraceTool) {
				case TraceToolsDialog.SelectedTool.Fill:
					FillLike(image, pixel, image.DefaultBackgroundColor, Settings.Default.PaintFillTolerance, Settings.Default.NonContiguousFill);
					break;
				case TraceToolsDialog.SelectedTool.Pencil:
					Paint(image, pixel, brush, Color.FromArgb(slab.BitmapAverageColorLevel, slab.BitmapAverageColorLevel, slab.BitmapAverageColorLevel));
					break;
				case TraceToolsDialog.SelectedTool.Eraser:
					Paint(image, pixel, brush, image.DefaultBackgroundColor);
					break;
				case TraceToolsDialog.SelectedTool.Trace:
					break;
				default:
					return;
			}

			slab.Boundary = null;	// a new trace and rectangle, not shifted by the old ones
			slab.TrimmedBitmap = null;
			slab.SetBitmapAndTrace(image, image.DefaultBackgroundColor, slab.PixelSize, image.CreateEdgeTrace(image.DefaultBackgroundColor, 4), new PointF(0, 0));
			ShowSlab();
		}

		private static void Paint(EditableBitmap image, Point center, int diameter, Color color) {
			int radius = diameter / 2;
			for (int y = center.Y - radius; y <= center.Y + radius; y++)
				for (int x = center.X - radius; x <= center.X + radius; x++)
					if (image.ContainsPoint(x, y) && (x - center.X) * (x - center.X) + (y - center.Y) * (y - center.Y) <= radius * radius)
						image.SetPixel(x, y, color);
		}

		/// <summary>
		/// Paints with the colour every pixel whose R, G and B are each within tolerance of the seed
		/// pixel's: those joined to the seed (diagonals too) or, when anywhere, all of them.
		/// </summary>
		private static void FillLike(EditableBitmap image, Point seed, Color color, int tolerance, bool anywhere) {
			Color like = image.GetPixel(seed.X, seed.Y);
			bool IsLike(Color c) => Math.Abs(c.R - like.R) <= tolerance && Math.Abs(c.G - like.G) <= tolerance && Math.Abs(c.B - like.B) <= tolerance;
			bool[] done = new bool[image.Width * image.Height];
			Queue<Point> queue = new Queue<Point>();
			if (anywhere) {
				for (int y = 0; y < image.Height; y++)
					for (int x = 0; x < image.Width; x++)
						if (IsLike(image.GetPixel(x, y)))
							image.SetPixel(x, y, color);
				return;
			}
			done[seed.Y * image.Width + seed.X] = true;
			queue.Enqueue(seed);
			while (queue.Count > 0) {
				Point at = queue.Dequeue();
				image.SetPixel(at.X, at.Y, color);
				for (int dy = -1; dy <= 1; dy++)
					for (int dx = -1; dx <= 1; dx++) {
						int x = at.X + dx, y = at.Y + dy;
						if (image.ContainsPoint(x, y) && !done[y * image.Width + x] && IsLike(image.GetPixel(x, y))) {
							done[y * image.Width + x] = true;
							queue.Enqueue(new Point(x, y));
						}
					}
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				traceTools.Dispose();
				camera?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
