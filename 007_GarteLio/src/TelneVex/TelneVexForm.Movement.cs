using GarteLio.GallevanDatabase;

namespace TelneVex
{
  /// <summary>
  /// The movement half of the form: what the movement panel reads and switches on the form (the
  /// cut layout and its nest, the preview's toggles, lighting and saw margins).
  /// </summary>
  public partial class TelneVexForm
  {
    private CutLayout cutLayoutView;
    private bool verticalOrientation;
    private double slabMargin;
    private double partMargin;

    /// <summary>
    /// The cut layout: a joint and its view model, made when first asked for.
    /// </summary>
    public CutLayout cutLayout => this.cutLayoutView ?? (this.cutLayoutView = new CutLayout(new Joint()));

    /// <summary>
    /// The nest of the cut layout's joint.
    /// </summary>
    public NestViewModel Nest => ((TelneVex2.JointViewModel)this.cutLayout.DataContext).Nest;

    /// <summary>
    /// Where the movement settings are kept: the current database (the user's data).
    /// </summary>
    public ServiceContracts.GallevanDBDataContext SettingsFile => new ServiceContracts.GallevanDBDataContext(DatabaseConnection.GallevanConnectionString ?? string.Empty);

    /// <summary>
    /// The preview's lighting, and the lighting of the dialogs' logo.
    /// </summary>
    public LightingEnvironment Environment { get; } = new LightingEnvironment();

    public LightingEnvironment logoEnvironment { get; } = new LightingEnvironment();

    /// <summary>
    /// Starts child controls over the 3D view.
    /// </summary>
    public DrawRoot drawroot { get; } = new DrawRoot();

    /// <summary>
    /// How the parts are oriented; offsets and turns about x and y swap when vertical.
    /// </summary>
    public System.Windows.Controls.Orientation Orientation
    {
      get { return this.verticalOrientation ? System.Windows.Controls.Orientation.Vertical : System.Windows.Controls.Orientation.Horizontal; }
      set { this.verticalOrientation = value == System.Windows.Controls.Orientation.Vertical; }
    }

    /// <summary>
    /// Saw collision margins in millimetres: to the slab edge and between parts.
    /// </summary>
    public double SlabMargin
    {
      get { return this.slabMargin; }
      set { this.slabMargin = value; this.RequestUpdateboardState(); }
    }

    public double PartMargin
    {
      get { return this.partMargin; }
      set { this.partMargin = value; this.RequestUpdateboardState(); }
    }

    public bool PreviewLockVisible { get; private set; }

    public bool NestLockVisible { get; private set; }

    /// <summary>
    /// Whether the preview draws its textures at one (partial) resolution.
    /// </summary>
    public bool ForceOneResolution { get; private set; }

    /// <summary>
    /// The resolution toggle shows while the joint has a preview.
    /// </summary>
    public bool PreviewResolutionVisible => this.cutLayout.Joint.HasPreview;

    public bool HideHighlightsVisible => true;

    public bool HideEdgesVisible => true;

    public bool ShowArrows { get; private set; }

    public bool SawCheckVisible { get; private set; }

    public bool ColorMatching { get; private set; }

    /// <summary>
    /// Whether the gnomon turns the preview seen from the top.
    /// </summary>
    public bool GnomonRotation { get; set; }

    /// <summary>
    /// A message for the status line.
    /// </summary>
    public string ErrorTextString
    {
      get { return this.statusLabel.Text; }
      set { this.SetStatusText(value); }
    }

    public void PreviewLockToggle(bool visible)
    {
      this.PreviewLockVisible = visible;
      this.RequestUpdateboardState();
    }

    public void NestLockToggle(bool visible)
    {
      this.NestLockVisible = visible;
      this.RequestUpdateboardState();
    }

    public void PreviewResolutionToggle(bool partial)
    {
      this.ForceOneResolution = partial;
      this.RequestUpdateboardState();
    }

    public void ToggleShowArrows()
    {
      this.ShowArrows = !this.ShowArrows;
      this.RequestUpdateboardState();
    }

    public void SawCheckToggle()
    {
      this.SawCheckVisible = !this.SawCheckVisible;
      this.RequestUpdateboardState();
    }

    /// <summary>
    /// Colour matching on asks the preview for a new calibration buffer.
    /// </summary>
    public void ToggleColorMatch(bool on)
    {
      this.ColorMatching = on;
      this.Environment.CaptureOneBuffer = on;
      this.RequestUpdateboardState();
    }

    /// <summary>
    /// The cut layout's joint takes the appearance; the view draws it again.
    /// </summary>
    public void ApplyAppearance(byte appearance)
    {
      this.cutLayout.Joint.AppearanceLayout = appearance;
      this.RequestUpdateboardState();
    }

    /// <summary>
    /// The tools and the 3D view show the changed state.
    /// </summary>
    public void RequestUpdateboardState()
    {
      this.toolStrip.Invalidate();
      this.Context3DControl.Invalidate(true);
    }
  }
}
