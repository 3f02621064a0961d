using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PririRen;
using GarviZo;
using FenreLor;
using CalvoTia;
using ValtaVel.Styles;
using Imaging;
using System.Windows.Media.Media3D;
using System.Drawing.Imaging;
using System.Management;
using System.Windows;
using System.Windows.Markup;
using System.Security.Policy;
using ZENTAREN;

namespace ValtaVel
{
  /// <summary>
  /// IGeometryRenderer defines the methods for constructing, handling and
  /// displaying a hardware-agnostic rendered 2d or 3d scene
  /// </summary>
  public interface IGeometryRenderer
  {
    /// <summary>
    /// StartRender and StopRender mark the beginning and end of a render pass.
    /// </summary>
    void StartRender();
    void StopRender();

    List<RenderedGeometry> AutoDraw { get; set; } // Allows user to set geometry to draw automatically.
    bool LightingEnabled { get; set; }

    // used to temporarily disable lighting for special cases such as drawing text.
    void TempDisableLighting(bool disable);

    void ForceInvalidate();

    /// <summary>
    /// Each BeginBuildRenderedGeometry is paired with an EndBuildRenderedGeometry, which returns
    /// what was built in between.
    /// </summary>
    void BeginBuildRenderedGeometry();

    RenderedGeometry EndBuildRenderedGeometry();

    ISubRender GetSubRender();

    void SetColor(Color c);

    BasicMatrix WorldMatrix { get; set; }

    /// <summary>
    /// PushWorldMatrix and PopWorldMatrix come in pairs, so a transform changed in between is put
    /// back afterwards.
    /// </summary>
    void PushWorldMatrix();

    void PopWorldMatrix();

    // Multiplies current render matrix by designated base matrix and returns result as a BasicMatrix
    // This matrix can be returned by the renderer for the calling modeler/manager to use in determining
    // overall model location.
    // Primarily intended to return the absolute scaling factors (model to screen) of the world to screen
    // transformation.
    void MultWorldMatrix(ref BasicMatrix m);

    bool Render(BasicLine l);

    bool Render(BasicArc a);

    bool Render(IBasicGeometry e);

    float DrawThickness { get; set; }

    void SetSubtexture(int textureIndex);

    void LoadTexture(TextureHandle handle);

    TextureHandle BuildTexture(EditableBitmap texture, float texelSize);

    bool Render(TexturedTriangle t);

    bool Render(List<TexturedTriangle> t);

    bool Render(int textureIndex, TexturedTriangle t);

    /// <summary>
    /// A color that is left null leaves that vertex to the renderer's default color.
    /// </summary>
    bool Render(BasicTriangle t, Color? p0 = null, Color? p1 = null, Color? p2 = null);

    bool Render(List<ColoredTriangle> triangles);

    bool Render(List<BasicTriangle> triangles);

    bool Render(List<BasicPoint> polygon);

    bool Render(List<BasicLine> lineList);

    bool Render(BasicPoint p, float size, PointStyle style);

    void Render(BasicPoint location, string s, Font font, Color color, TextAnchor anchor);

    bool Render(BasicPoint location, BasicVector v);
    void Render(BoundingBox boundingBox);

    float CalculatePixelSize();

    // Get the Z axis in the models space as that we use to render.
    BasicVector GetScreenZAxis();

    // Tell the DX11RenderHost that we need to handle visibility context
    IVisibilityManager VisibilityManager { get; set; }

    // tell the renderer we are exporting a Model3D and the resultant GL
    // should be flipped about the Y axis from the normal vertex data.
    bool In3DExport { get; set; }

    Rectangle GetRenderedStringRect(BasicPoint location, string s, Font font, Color color, TextAnchor anchor);

    // Used to convert screen coordinates to world coordinates. Useful for debugging and to redevelop
    // various reference menu coordinates.
    BasicPoint GetWorldCoordinate(BasicPoint screenCoordinate);
  }

  /// <summary>
  /// Defines an interface for an object which can be rendered in a IGeometryRenderer source.
  /// Sort of a self-contained render method.
  /// This is the stuff we must also know how to decompose into
  /// a single vertex buffer.
  /// </summary>
  public interface IRenderableBasicGeometry
  {
    /// <summary>
    /// Draws itself through the renderer it is given, so it needs no knowledge of the hardware.
    /// </summary>
    void Render(IGeometryRenderer renderer);

    void DestroyRenderedGeometry();

    RenderedGeometry BuildNormalGeometry(BasicPickVector pickVector, IGeometryRenderer renderer);

    RenderedGeometry BuildHoverGeometry(BasicPickVector pickVector, IGeometryRenderer renderer);

    RenderedGeometry BuildSelectedGeometry(BasicPickVector pickVector, IGeometryRenderer renderer);
  }

  public interface IGeometryInteraction
  {
    FenreLor.InteractionFlags InteractionFlag { get; }
    BasicPickVector PickVector { get; }
  }
}
