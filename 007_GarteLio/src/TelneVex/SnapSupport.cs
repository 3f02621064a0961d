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
using System.Linq;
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
	/// The working part's next edge joins the base edge.
	/// </summary>
	public void SnapUp()
	{
		if (!EnsureJoint())
		{
			return;
		}
		CurrentJoint!.WorkingEntityIndex = (CurrentJoint.WorkingEntityIndex + 1) % CurrentJoint.WorkingContour.Geometries.Count;
		Snap();
	}

	/// <summary>
	/// Snaps the working part onto the base part; once snapped, its previous edge joins instead.
	/// </summary>
	public void SnapDown()
	{
		if (!EnsureJoint())
		{
			return;
		}
		if (snapValid)
		{
			int count = CurrentJoint!.WorkingContour.Geometries.Count;
			CurrentJoint.WorkingEntityIndex = (CurrentJoint.WorkingEntityIndex + count - 1) % count;
		}
		Snap();
	}

	/// <summary>
	/// A joint between the snapped contour and the first other selected one, made anew when the
	/// snapped contour changed; false while fewer than two contours are selected.
	/// </summary>
	private bool EnsureJoint()
	{
		if (CurrentJoint == null || SelectedContours == null || snappedIndex >= SelectedContours.Count || CurrentJoint.WorkingContour != SelectedContours[snappedIndex].Contour)
		{
			SetWorkingGeometry(CurrentJoint?.PreviewSpace ?? false);
		}
		return CurrentJoint != null && CurrentJoint.WorkingContour.Geometries.Count > 0 && CurrentJoint.BaseContour.Geometries.Count > 0;
	}

	/// <summary>
	/// Applies the joint (the working part's group moves with it) and tells the listeners.
	/// </summary>
	private void Snap()
	{
		BasicMatrix delta = CurrentJoint!.ApplySnap(GroupOf(CurrentJoint.WorkingContour));
		snapValid = CurrentJoint.SnapValid;
		RequestDeltaTransform?.Invoke(this, delta);
		Refreshed?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// The selected contours grouped with the given one; null when it is in no group.
	/// </summary>
	private List<NestContour>? GroupOf(NestContour contour)
	{
		if (Groups == null || SelectedContours == null || !Groups.FindIDInGroups(contour.UniqueID))
		{
			return null;
		}
		List<int> ids = Groups.GetGroup(contour.UniqueID);
		List<NestContour> group = SelectedContours.ConvertAll(entry => entry.Contour).FindAll(c => ids.Contains(c.UniqueID));
		return group.Count > 1 ? group : null;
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
	/// Makes the joint between the snapped contour (working) and the first other selected contour
	/// (base), in preview or layout space; no joint while fewer than two contours are selected.
	/// </summary>
	public void SetWorkingGeometry(bool previewSpace)
	{
		if (SelectedContours == null || SelectedContours.Count < 2 || snappedIndex >= SelectedContours.Count)
		{
			CurrentJoint = null;
			snapValid = false;
			return;
		}
		NestContour working = SelectedContours[snappedIndex].Contour;
		NestContour baseContour = SelectedContours[snappedIndex == 0 ? 1 : 0].Contour;
		if (CurrentJoint == null || CurrentJoint.WorkingContour != working || CurrentJoint.BaseContour != baseContour)
		{
			CurrentJoint = new Joint { WorkingContour = working, BaseContour = baseContour };
			snapValid = false;
			OnJointChanged?.Invoke(CurrentJoint);
		}
		CurrentJoint.PreviewSpace = previewSpace;
	}

	public Joint? CurrentJoint { get; private set; }

	public Pick? CurrentPick { get; set; }

	public event JointProperties.JointChangedHandler? OnJointChanged;

	/// <summary>
	/// Draws the joint's axes: the base edge's in green, the working edge's in yellow (where the
	/// user's moves put them when finalPosition), and notes which space was drawn.
	/// </summary>
	public void DrawSnaps(IGeometryRenderer device, bool finalPosition)
	{
		Joint? joint = CurrentJoint;
		if (joint == null || HideHighlights || joint.WorkingContour.Geometries.Count == 0 || joint.BaseContour.Geometries.Count == 0)
		{
			return;
		}
		device.SetColor(Color.Green);
		device.Render(joint.SnapAxisBase1);
		device.Render(joint.SnapAxisBase2);
		device.SetColor(Color.Yellow);
		device.Render(finalPosition ? joint.MainAxisMoved : joint.SnapAxisWorking1);
		device.Render(finalPosition ? joint.PerpendicularAxisMoved : joint.SnapAxisWorking2);
		if (joint.PreviewSpace)
		{
			DrewBasePreviewSurface = DrewWorkingPreviewSurface = true;
		}
		else
		{
			DrewBaseLayoutSurface = DrewWorkingLayoutSurface = true;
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
	/// A drag of a snapped part slides it along the base edge; a nudge only moves it whole units.
	/// </summary>
	public void ApplyNudge(bool onlyNudge, ref BasicVector current)
	{
		if (snapValid && CurrentJoint != null)
		{
			BasicVector along = CurrentJoint.XAxisBase;
			current = along * current.Dot(along);
		}
		if (onlyNudge)
		{
			current = new BasicVector(System.Math.Round(current.x), System.Math.Round(current.y), System.Math.Round(current.z));
		}
	}
}
