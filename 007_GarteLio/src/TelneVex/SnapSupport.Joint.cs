using System;
using System.Collections.Generic;
using System.Linq;
using GarteLio;
using GarviZo;
using ObveRex;

namespace TelneVex;

/// <summary>
/// The parts the support snaps with (the contours the picks name) and their gnomons, and what the
/// joint panel reads of the current joint: its offsets and a notice when they were refreshed.
/// </summary>
public partial class SnapSupport
{
	private readonly Dictionary<NestContour, Gnomon> gnomons = new Dictionary<NestContour, Gnomon>();

	private IEnumerable<NestContour> PickedSurfaces => pickList!.GetContours().OfType<NestContour>();

	private NestContour? GnomonPart(Gnomon gnomon) => gnomons.FirstOrDefault(pair => pair.Value == gnomon).Key;

	/// <summary>
	/// Raised when the snap has refreshed the joint's offsets.
	/// </summary>
	public event EventHandler? Refreshed;

	/// <summary>
	/// The current joint's offsets along X, Y and its third axis; zero without a joint.
	/// </summary>
	public Measurement MeasureX => new Measurement(CurrentJoint?.MoveX ?? new GarviZo.Unit.Millimeter(0));

	public Measurement MeasureY => new Measurement(CurrentJoint?.MoveY ?? new GarviZo.Unit.Millimeter(0));

	public Measurement MeasureA => new Measurement(CurrentJoint?.MoveZ ?? new GarviZo.Unit.Millimeter(0));
}
