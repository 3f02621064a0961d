using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Imaging;
using PririRen;
using GarviZo;
using FenreLor;
using ObveRex;
using ValtaVel;
using Unit = GarviZo.Unit;

namespace GarteLio;

public partial class BackgroundTargetGeometry : TargetGeometry
{
	/// <summary>
	/// What is wrong with a background target; Valid when nothing is.
	/// </summary>
	[System.Flags]
	public enum Classifications
	{
		Valid = 0,
		OutOfRange = 1,
		LightVariation = 2
	}

	public BasicPoint ReferenceLocation { get; set; }

	public BasicPoint DetectedLocation { get; set; }

	/// <summary>
	/// Offset of the detected target from its reference position. For example, detected (12, 5)
	/// minus reference (10, 5) gives (2, 0).
	/// </summary>
	public override BasicPoint Location => new BasicPoint(DetectedLocation.X - ReferenceLocation.X, DetectedLocation.Y - ReferenceLocation.Y);

	/// <summary>
	/// The length of the offset vector, so the example above gives 2 mm regardless of direction.
	/// </summary>
	public Unit.Millimeter DistanceError => new Unit.Millimeter(Location.Vector.Length);

	public int LightVariation { get; private set; }

	public MillimetersPerPixel PixelScale { get; set; }

	/// <summary>
	/// A disabled target always counts as an error, whatever its classification.
	/// </summary>
	public bool ErrorFound => !base.Enabled || Classification != Classifications.Valid;

	public Classifications Classification { get; set; }

	/// <summary>
	/// HasFlag is used because Classification can carry several flags at once, so a target can be
	/// out of range and badly lit together.
	/// </summary>
	public bool BadLocation => Classification.HasFlag(Classifications.OutOfRange);

	public bool BadLighting => Classification.HasFlag(Classifications.LightVariation);

	public static Unit.Millimeter DistanceThreshold { get; set; }

	public static int LightThreshold { get; set; }

	public static bool IgnoreBackgroundTargetShift { get; set; }

	public static bool IgnoreBackgroundTargetLighting { get; set; }

	/// <summary>
	/// A shift beyond DistanceThreshold is out of range, a light variation beyond LightThreshold a
	/// lighting fault, each unless it is set to be ignored.
	/// </summary>
	private void UpdateClassification()
	{
		Classification = Classifications.Valid;
		if (!IgnoreBackgroundTargetShift && DistanceError.Datum > DistanceThreshold.Datum)
			Classification |= Classifications.OutOfRange;
		if (!IgnoreBackgroundTargetLighting && System.Math.Abs(LightVariation) > LightThreshold)
			Classification |= Classifications.LightVariation;
	}

	public override string GetHelp(BasicPickVector pickVector, InteractionFlags flags)
	{
		string help = string.Format("Background target: shifted {0:0.00} mm, light variation {1}", DistanceError.Datum, LightVariation);
		if (BadLocation)
			help += "; out of range";
		if (BadLighting)
			help += "; lighting differs";
		return help;
	}

	public BackgroundTargetGeometry()
	{
	}

	public BackgroundTargetGeometry(Contour contour)
		: base(contour)
	{
	}

	public BackgroundTargetGeometry(List<IBasicGeometry> contourElements, bool skipCCWCheck = false)
		: base(contourElements, skipCCWCheck)
	{
	}

	/// <summary>
	/// Finds the target (a dark mark on the white background) in a square window of the given size
	/// around analyzeLocation: its centre is the darkness-weighted centre of the window's pixels. The
	/// window's brightest pixel against referenceWhite gives the light variation, in tenths of the
	/// reference white. Locations are pixels, kept in millimetres through PixelScale when it is set.
	/// </summary>
	public void Analyze(int referenceWhite, EditableBitmap analyze, PointF referenceLocation, PointF analyzeLocation, int window, bool ignoreLighting)
	{
		double scaleX = PixelScale?.MillimetersPerPixelX ?? 1, scaleY = PixelScale?.MillimetersPerPixelY ?? 1;
		ReferenceLocation = new BasicPoint(referenceLocation.X * scaleX, referenceLocation.Y * scaleY);
		int left = System.Math.Max(0, (int)analyzeLocation.X - window / 2), top = System.Math.Max(0, (int)analyzeLocation.Y - window / 2);
		int right = System.Math.Min(analyze.Width, left + window), bottom = System.Math.Min(analyze.Height, top + window);
		double sumX = 0, sumY = 0, sumWeight = 0, white = 0;
		for (int y = top; y < bottom; y++)
		{
			for (int x = left; x < right; x++)
			{
				double brightness = analyze.GetPixel(x, y).GetBrightness() * 255;
				white = System.Math.Max(white, brightness);
				double weight = System.Math.Max(0, referenceWhite - brightness);
				sumX += x * weight;
				sumY += y * weight;
				sumWeight += weight;
			}
		}
		PointF found = sumWeight > 0 ? new PointF((float)(sumX / sumWeight), (float)(sumY / sumWeight)) : analyzeLocation;
		DetectedLocation = new BasicPoint(found.X * scaleX, found.Y * scaleY);
		LightVariation = ignoreLighting || referenceWhite == 0 ? 0 : (int)System.Math.Round((referenceWhite - white) * 10 / referenceWhite);
		UpdateClassification();
	}

	/// <summary>
	/// A cross where the target belongs, an X where it was found, and the shift between them drawn
	/// scale times longer so that it shows.
	/// </summary>
	private void DrawTargetMarker(IGeometryRenderer renderer, BasicPoint reference, BasicPoint detected, float size, float lineWidth, float scale)
	{
		renderer.Render(reference, size, ValtaVel.Styles.PointStyle.Cross);
		renderer.Render(detected, size, ValtaVel.Styles.PointStyle.X);
		renderer.Render(new BasicLine(reference, reference + (detected - reference) * scale));
	}

	/// <summary>
	/// Green for a good target, red for one in error.
	/// </summary>
	public override void Render(IGeometryRenderer renderer)
	{
		renderer.SetColor(ErrorFound ? Color.Red : Color.Green);
		DrawTargetMarker(renderer, ReferenceLocation, DetectedLocation ?? ReferenceLocation, 10, 1, 10);
	}

	private static void DrawWindow(IGeometryRenderer renderer, System.Drawing.Rectangle window)
	{
		renderer.Render(new BoundingBox(window.Left, window.Top, window.Right, window.Bottom));
	}

	/// <summary>
	/// The starting limits are 2 mm of shift and a light variation of 1.
	/// </summary>
	static BackgroundTargetGeometry()
	{
		DistanceThreshold = Unit.UnitsExtensions.mm(2);
		LightThreshold = 1;
	}

	/// <summary>
	/// A known target at its expected place, not yet detected.
	/// </summary>
	public BackgroundTargetGeometry(BasicPoint expected)
	{
		ReferenceLocation = expected;
	}

	/// <summary>
	/// Where the target was detected; where it was expected.
	/// </summary>
	public BasicPoint Center => DetectedLocation;

	public BasicPoint ExpectedPosition => ReferenceLocation;
}
