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

	public void SnapUp()
	{
	}

	public void SnapDown()
	{
	}

	public void SnapNextJoinType()
	{
		SnapUp();
	}

	public void SnapPreviousJoinType()
	{
		SnapDown();
	}

	public void ResetSnap()
	{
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
		// Each surface is added to Groups with smartAdd and subscribed to its gnomon;
		// DestroyGnomons must walk the same list to remove both.
		foreach (FenreLor.Surface surface in pickList.SurfaceList)
		{
			Groups?.Add(surface, smartAdd: true);
			surface.Gnomon.PropertyChanged += PropertyChangedHandler;
		}
	}

	public void DestroyGnomons()
	{
		if (pickList == null)
		{
			return;
		}
		foreach (FenreLor.Surface surface in pickList.SurfaceList)
		{
			Gnomon gnomon = surface.Gnomon;
			int groupIndex = gnomon.IndexOfGroup();
			// IndexOfGroup returns -1 when the gnomon's parent is in no group, and indexing Groups
			// with that would fail.
			if (groupIndex != -1)
			{
				Groups?.Groups[groupIndex].Remove(gnomon.Parent);
			}
			gnomon.PropertyChanged -= PropertyChangedHandler;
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
		x = gnomon.Change.TranslateX.DoubleValue;
		y = gnomon.Change.TranslateY.DoubleValue;
		a = gnomon.Change.AngleZ.Degree.DoubleValue;
		angleX = gnomon.Change.AngleX;
		angleY = gnomon.Change.AngleY;
		angleZ = gnomon.Change.AngleZ;
		// Centered correction replaces the translation with x minus the parent's top-left, e.g.
		// top-left X 10 and change 4 give x = -6.
		if (CenteredCorrection)
		{
			BasicPoint topLeft = gnomon.Parent.DrawPolygon.TopLeft;
			double offsetX = topLeft.X - x;
			topLeft = gnomon.Parent.DrawPolygon.TopLeft;
			double offsetY = topLeft.Y - y;
			x = 0.0 - offsetX;
			y = 0.0 - offsetY;
		}
	}

	public bool SnapValid => snapValid;

	public void SetSelectedContours(List<NestContour>? selected)
	{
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

	public void SetWorkingGeometry(bool previewSpace)
	{
	}

	public Joint? CurrentJoint { get; private set; }

	public Pick? CurrentPick { get; set; }

	public event JointProperties.JointChangedHandler? OnJointChanged;

	public void DrawSnaps(IGeometryRenderer device, bool finalPosition)
	{
	}

	public void ResetDrawFlags()
	{
	}

	public bool DrewBasePreviewSurface { get; private set; }

	public bool DrewWorkingPreviewSurface { get; private set; }

	public bool DrewBaseLayoutSurface { get; private set; }

	public bool DrewWorkingLayoutSurface { get; private set; }

	public BasicMatrix? DeltaInteraction { get; }

	public void ApplyNudge(bool onlyNudge, ref BasicVector current)
	{
	}
}
