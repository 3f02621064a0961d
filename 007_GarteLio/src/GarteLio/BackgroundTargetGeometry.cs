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

	private void UpdateClassification()
	{
	}

	public override string GetHelp(BasicPickVector pickVector, InteractionFlags flags)
	{
		return null;
	}

	public BackgroundTargetGeometry()
	{
	}

	public BackgroundTargetGeometry(Contour contour)
	{
	}

	public BackgroundTargetGeometry(List<IBasicGeometry> contourElements, bool skipCCWCheck = false)
		: base(contourElements, skipCCWCheck)
	{
	}

	public void Analyze(int referenceWhite, EditableBitmap analyze, PointF referenceLocation, PointF analyzeLocation, int window, bool ignoreLighting)
	{
	}

	private void DrawTargetMarker(IGeometryRenderer renderer, BasicPoint reference, BasicPoint detected, float size, float lineWidth, float scale)
	{
	}

	public override void Render(IGeometryRenderer renderer)
	{
	}

	private static void DrawWindow(IGeometryRenderer renderer, System.Drawing.Rectangle window)
	{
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
