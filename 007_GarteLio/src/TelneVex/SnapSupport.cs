using System;
using ValtaVel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using PririRen;
using GarviZo;
using FenreLor;
using ObveRex;
using CalvoTia;
using Prism.Mvvm;
using GarteLio;
using Unit = GarviZo.Unit;
namespace TelneVex;

public partial class SnapSupport : BindableBase
{
	private ContourTree? tree;

	private PickList? pickList;

	private GroupManager? groups;

	private Gnomon? activeGnomon;

	private Gnomon.InteractWith gnomonInteraction;

	private bool snapValid;

	private int snappedIndex;

	private readonly System.Drawing.Font? labelFont;

	public GroupManager? Groups
	{
		get
		{
			return groups;
		}
		set
		{
			groups = value;
			// Sets the working geometry again for the new group set; the argument is true only
			// when SnappedIndex is above zero, so index 0 is treated as not snapped.
			SetWorkingGeometry(SnappedIndex > 0);
		}
	}

	public BasicPickVector? CurrentPickVector { get; set; }

	public bool InSnapping { get; private set; }

	public bool SnapEnabled { get; set; }

	private bool HideHighlights { get; set; }

	public SnapSupport(PickList pickList, ContourTree tree, History? commandTracker = null)
	{
		this.tree = tree;
		this.pickList = pickList;
	}

	/// <summary>
	/// Steps the joint to the next join type (butt, build-up, miter, then butt again) and snaps.
	/// </summary>
	public void SnapUp()
	{
		if (CurrentJoint == null)
		{
			SetWorkingGeometry(false);
		}
		if (CurrentJoint == null)
		{
			return;
		}
		int types = Enum.GetValues(typeof(JointType)).Length;
		CurrentJoint.Style = (JointType)(((int)CurrentJoint.Style + 1) % types);
		SnapDown();
	}

	/// <summary>
	/// Snaps the working contour (the selected one at the snapped index) onto the base: the joint's
	/// snap is applied, the change is asked of the listeners and the offsets are refreshed. Without
	/// a second contour to join there is nothing to snap.
	/// </summary>
	public void SnapDown()
	{
		SetWorkingGeometry(CurrentJoint?.PreviewSpace ?? false);
		if (CurrentJoint == null)
		{
			return;
		}
		BasicMatrix delta = CurrentJoint.ApplySnap();
		snapValid = true;
		RequestDeltaTransform?.Invoke(this, delta);
		Refreshed?.Invoke(this, EventArgs.Empty);
	}

	public void SnapNextJoinType()
	{
		SnapUp();
	}

	public void SnapPreviousJoinType()
	{
		SnapDown();
	}

	/// <summary>
	/// Drops the snap: no valid snap, the first selected contour, and the joint's snap offsets
	/// cleared; listeners then read the cleared offsets.
	/// </summary>
	public void ResetSnap()
	{
		snapValid = false;
		snappedIndex = 0;
		CurrentJoint?.ResetSnap();
		Refreshed?.Invoke(this, EventArgs.Empty);
	}

	public void StartSnapping()
	{
		InSnapping = true;
	}

	public void StopSnapping()
	{
		InSnapping = false;
	}

	public Gnomon.InteractWith GnomonInteraction
	{
		get
		{
			return gnomonInteraction;
		}
		set
		{
			gnomonInteraction = value;
		}
	}

	/// <summary>
	/// Any property change on a subscribed gnomon resets the working geometry with previewSpace
	/// false.
	/// </summary>
	private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
	{
		SetWorkingGeometry(false);
	}

	public void CreateGnomons()
	{
		if (pickList == null)
		{
			return;
		}
		// Each picked part is added to Groups (in a group of its own unless it is grouped
		// already) and gets a gnomon on its working plane that this support listens to;
		// DestroyGnomons must walk the same list to remove both.
		foreach (NestContour surface in PickedSurfaces)
		{
			if (Groups != null && !Groups.FindIDInGroups(surface.UniqueID))
			{
				Groups.Group(new List<int> { surface.UniqueID });
			}
			Gnomon gnomon = new Gnomon(surface.WorkingPlane, BasicVector.UnitX, 1.0);
			gnomons[surface] = gnomon;
			gnomon.PropertyChanged += PropertyChangedHandler;
		}
	}

	public void DestroyGnomons()
	{
		if (pickList == null)
		{
			return;
		}
		foreach (NestContour surface in PickedSurfaces)
		{
			if (!gnomons.TryGetValue(surface, out Gnomon gnomon))
			{
				continue;
			}
			int groupIndex = Groups?.Groups.FindIndex(group => group.Contains(surface.UniqueID)) ?? -1;
			// The index is -1 when the gnomon's part is in no group, and indexing Groups
			// with that would fail.
			if (groupIndex != -1)
			{
				Groups?.Groups[groupIndex].Remove(surface.UniqueID);
			}
			gnomon.PropertyChanged -= PropertyChangedHandler;
			gnomons.Remove(surface);
		}
	}

	public delegate void RequestDeltaTransformHandler(object sender, BasicMatrix delta);

	public event RequestDeltaTransformHandler? RequestDeltaTransform;

	/// <summary>
	/// Overwrites the outputs only for a non-null gnomon; with null, the caller's values stay as
	/// they were.
	/// </summary>
	private void ReadGnomonChange(Gnomon? gnomon, ref double x, ref double y, ref double a, ref Unit.Degree angleX, ref Unit.Degree angleY, ref Unit.Degree angleZ, bool CenteredCorrection = false)
	{
		if (gnomon == null)
		{
			return;
		}
		// The change is read from the gnomon's working transform: its translation and its turns
		// about the three axes.
		BasicMatrix change = gnomon.WorkingTransform;
		x = change[0, 3];
		y = change[1, 3];
		angleX = new Unit.Degree(System.Math.Atan2(change[2, 1], change[2, 2]) * 180.0 / System.Math.PI);
		angleY = new Unit.Degree(System.Math.Asin(-System.Math.Max(-1.0, System.Math.Min(1.0, change[2, 0]))) * 180.0 / System.Math.PI);
		angleZ = new Unit.Degree(System.Math.Atan2(change[1, 0], change[0, 0]) * 180.0 / System.Math.PI);
		a = angleZ.DoubleValue;
		// Centered correction replaces the translation with x minus the part's top-left, e.g.
		// top-left X 10 and change 4 give x = -6.
		NestContour parent = GnomonPart(gnomon);
		if (CenteredCorrection && parent != null)
		{
			BasicPoint topLeft = new BasicPoint(parent.WorkingBounds.MinX, parent.WorkingBounds.MaxY);
			double offsetX = topLeft.X - x;
			double offsetY = topLeft.Y - y;
			x = 0.0 - offsetX;
			y = 0.0 - offsetY;
		}
	}

	public bool SnapValid => snapValid;

	/// <summary>
	/// The contours to snap between, in order; snapping starts again at the first.
	/// </summary>
	public void SetSelectedContours(List<NestContour>? selected)
	{
		SelectedContours = selected?.ConvertAll(contour => new ContourTree.Entry(contour));
		snappedIndex = 0;
	}

	internal List<ContourTree.Entry>? SelectedContours { get; private set; }

	public int SnappedIndex
	{
		get
		{
			return snappedIndex;
		}
		set
		{
			// Accepts only an index inside SelectedContours that differs from the current one;
			// with no selection every value is ignored.
			if (value > -1 && value < (SelectedContours?.Count ?? 0) && snappedIndex != value)
			{
				snappedIndex = value;
				SnapDown();
			}
		}
	}

	public void MarginSnap(bool previewSpace)
	{
		SetWorkingGeometry(previewSpace);
	}

	/// <summary>
	/// The joint joins the selected contour at the snapped index (the working part) to the first
	/// other selected contour (the base), in preview space or in the layout; its join type stays.
	/// With fewer than two selected contours there is no joint.
	/// </summary>
	public void SetWorkingGeometry(bool previewSpace)
	{
		if (SelectedContours == null || SelectedContours.Count < 2)
		{
			CurrentJoint = null;
			snapValid = false;
			return;
		}
		Joint joint = CurrentJoint ?? new Joint();
		NestContour working = SelectedContours[snappedIndex].Contour;
		NestContour baseContour = SelectedContours[snappedIndex == 0 ? 1 : 0].Contour;
		bool changed = CurrentJoint == null || joint.WorkingContour != working || joint.BaseContour != baseContour;
		joint.WorkingContour = working;
		joint.BaseContour = baseContour;
		joint.PreviewSpace = previewSpace;
		if (CurrentPickVector.HasValue)
		{
			joint.WorkingPickVector = CurrentPickVector.Value;
		}
		CurrentJoint = joint;
		if (changed)
		{
			snapValid = false;
			OnJointChanged?.Invoke(joint);
		}
	}

	public Joint? CurrentJoint { get; private set; }

	public Pick? CurrentPick { get; set; }

	public event JointProperties.JointChangedHandler? OnJointChanged;

	/// <summary>
	/// Draws the joined entities and their join points, the working one where the snap puts it
	/// when finalPosition is set; records which surfaces were drawn, in preview or in layout.
	/// </summary>
	public void DrawSnaps(IGeometryRenderer device, bool finalPosition)
	{
		Joint? joint = CurrentJoint;
		if (joint == null || HideHighlights || joint.WorkingContour == null || joint.BaseContour == null)
		{
			return;
		}
		device.SetColor(Color.Orange);
		device.Render(joint.GetBaseEntityWorking());
		device.Render(joint.GetBasePoint(), 8f, ValtaVel.Styles.PointStyle.Circle);
		device.SetColor(finalPosition && snapValid ? Color.LimeGreen : Color.Yellow);
		device.Render(joint.GetWorkingEntityWorking(finalPosition));
		device.Render(joint.GetWorkingPoint(finalPosition), 8f, ValtaVel.Styles.PointStyle.Cross);
		if (joint.PreviewSpace)
		{
			DrewBasePreviewSurface = true;
			DrewWorkingPreviewSurface = true;
		}
		else
		{
			DrewBaseLayoutSurface = true;
			DrewWorkingLayoutSurface = true;
		}
	}

	public void ResetDrawFlags()
	{
		DrewBasePreviewSurface = false;
		DrewWorkingPreviewSurface = false;
		DrewBaseLayoutSurface = false;
		DrewWorkingLayoutSurface = false;
	}

	public bool DrewBasePreviewSurface { get; private set; }

	public bool DrewWorkingPreviewSurface { get; private set; }

	public bool DrewBaseLayoutSurface { get; private set; }

	public bool DrewWorkingLayoutSurface { get; private set; }

	public BasicMatrix? DeltaInteraction { get; }

	/// <summary>
	/// The joint's move: replaces the vector when onlyNudge, else is added to it. Without a joint
	/// the vector stays.
	/// </summary>
	public void ApplyNudge(bool onlyNudge, ref BasicVector current)
	{
		if (CurrentJoint == null)
		{
			return;
		}
		BasicVector move = new BasicVector(CurrentJoint.MoveX, CurrentJoint.MoveY, CurrentJoint.MoveZ);
		current = onlyNudge || current == null ? move : current + move;
	}
}
