using System.Windows.Forms;
using ObtaNor.TelneVex;
using Accelerators = TelneVex.Resources.accelerators;

namespace TelneVex
{
  /// <summary>
  /// The movement half of the form: the solid-model counter handlers on the accelerators the
  /// form keeps for them.
  /// </summary>
  public partial class TelneVexForm
  {
    /// <summary>
    /// The solid-model counter handlers: the edge ones in the edge fly-out, the counter ones in the
    /// counter fly-out, each also in the Tools menu; polish also has its tool-strip button.
    /// Vertical, RotateCW, ResetCounters and TogglePolish are their accelerators; rotate CCW, align
    /// and delete share theirs with the editor's own tools, so they have none.
    /// </summary>
    private void AddCounterHandlerTools(Accelerators keys, PMFlyoutToolstripButton edgeTools, PMFlyoutToolstripButton counterTools)
    {
      this.AddTool(new VerticalEdgeHandler(), () => new VerticalEdgeHandler.VerticalEdgeMenuItem(), keys.Vertical, edgeTools);
      this.AddTool(new AlignHandler(), () => new AlignHandler.MakeEdgesColinearMenuItem(), Keys.None, edgeTools);
      this.AddTool(new RotateHandler(), () => new RotateHandler.RotateCWMenuItem(), keys.RotateCW, counterTools);
      this.AddTool(new RotateCCWHandler(), () => new RotateCCWHandler.RotateCCWMenuItem(), Keys.None, counterTools);
      this.AddTool(new ResetCounterPosnHandler(), () => new ResetCounterPosnHandler.ResetCounterMenuItem(), keys.ResetCounters, counterTools);
      this.AddTool(new DeleteCounterHandler(), () => new DeleteCounterHandler.DeleteCounterMenuItem(), Keys.None, counterTools);
      SurfaceCounterHandler polish = new SurfaceCounterHandler();
      this.AddTool(polish, () => new SurfaceCounterHandler.SurfaceCounterMenuItem(), keys.TogglePolish, counterTools);
      this.AddTool(polish, new SurfaceCounterHandler.TogglePolishButton(), keys.TogglePolish);
    }
  }
}
