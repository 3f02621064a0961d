using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using GarviZo.Unit;
using PririRen;
using ValtaVel;
using System.Windows.Media.Media3D;

namespace FenreLor
{
  /// <summary>
  /// Indicates the views of interest. A view is the set of vectors used to report back up from a user
  /// interaction such as a drag or mouse click. We either use the native view, generally the current values
  /// for the view normals.
  /// </summary>
  public enum InteractionViews { Native, World, Custom, None }

  /// <summary>
  /// Defined bits used to tell a level whether or not to respond
  /// to certain user interactions
  /// </summary>
  [Flags]
  public enum InteractionFlags
  {
    /// <summary>
    /// Flags can be combined, and None means no interaction applies.
    /// </summary>
    None = 0,
    NormalDrag = 1 << 0,
    SecondaryDrag = 1 << 1,
    TertiaryDrag = 1 << 2,
    /// <summary>
    /// AnyDrag stands for all three drag buttons, so testing (flags &amp; AnyDrag) != 0 picks up
    /// any of them.
    /// </summary>
    AnyDrag = NormalDrag | SecondaryDrag | TertiaryDrag,
    /// <summary>
    /// The modifier bits start at bit 3, so they never collide with the drag bits.
    /// </summary>
    ControlStyle = 1 << 3,
    ShiftStyle = 1 << 4,
    AlternateStyle = 1 << 5,
    /// <summary>
    /// A selection rather than a drag, as for a whole contour picked from a list.
    /// </summary>
    Selection = 1 << 6
  }

  /// <summary>
  /// IGeometricContainer defined the grouping of geometry (BasicGeometry) elements into
  /// an aggregated structure. Also defined are a few viewing parameters, and a bounding box
  /// which can be tested for intersection and containment of the geometry in the container.
  /// 
  /// It is important to note that the bounding box has and absolute character about it.
  /// That is to say it is in world coordinates, or against what ever coordinates the
  /// container is designed to be in. This is important in that it makes for a quick
  /// culling mechanism in rendering the container and its contents. We take (for example)
  /// a plan view and the bounding box of a section and determine if it is entirely outside
  /// the view, if so there is no need to draw it and we need to examine no more elements
  /// in the container.
  /// </summary>
  public interface IGeometricContainer
  {
    bool Contains(IGeometricContainer item);
    bool Contains(BasicPoint point);
    bool Intersects(IGeometricContainer item);

    /// <summary>
    /// The bounds are in the container's absolute coordinates, which lets a whole container be
    /// culled without looking at its elements.
    /// </summary>
    BoundingBox Bounds { get; }
    List<IBasicGeometry> Elements { get; }

    void GetInfo(ref Dictionary<string, object> info);
  }

  public interface ITransformableGeometricContainer : IGeometricContainer
  {
    BasicMatrix WorkingTransform { get; set; }

    /// <summary>
    /// The markers of the last interaction: the previous and the mouse point, and the parameter
    /// along the picked element; cleared (INVALID, NaN) when the picks are neutralized.
    /// </summary>
    BasicPoint oldMarker { get; set; }
    BasicPoint mouseMarker { get; set; }
    TParameter parameterMarker { get; set; }

    /// <summary>
    /// The lines the container is built from.
    /// </summary>
    List<IGeometry> lines { get; set; }

    /// <summary>
    /// Takes the entity out of the container's elements.
    /// </summary>
    void DetachEntity(IBasicGeometry entity);

    /// <summary>
    /// Marks the derived geometry as up to date or as to be rebuilt by Recompute.
    /// </summary>
    void SetComputed(bool computed);

    void Recompute();
  }

  /// <summary>
  /// An interaction calls Begin once, then Interact for each movement, then End.
  /// </summary>
  public interface IInteractiveGeometry : IRenderableBasicGeometry 
  {
    string GetHelp(BasicPickVector pickVector, InteractionFlags flags);
    Pick HitTest(BasicPickVector pickVector);

    void Begin(BasicPickVector pickVector, InteractionFlags flags);

    /// <summary>
    /// interactionScale defaults to 1.0, meaning the movement is applied unscaled.
    /// </summary>
    bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo, InteractionFlags flags, double interactionScale = 1.0);

    void End(BasicPickVector pickVector, InteractionFlags flags);

    void SetCollisionTest(HasCollision tester);

    BoundingBox Bounds { get; }
  }
}
