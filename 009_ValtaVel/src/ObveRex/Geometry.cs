using System.Collections.Generic;
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;

namespace ObveRex
{
  /// <summary>
  /// Composite geometry is quite similar in nautre to Geometric contianer. Its used to create basic geometry
  /// structures that have some built-in functionality that is specific to the purpose. Like linear dimensions
  /// for example. We create a composite geometric structure (contains arc and line interactive geometry objects
  /// that are connected into a strobing bracket that has the appropriate interactive handles to help guide us in 
  /// dimensioning. In this specific case we have the limits of the dimension marked (interactive points that
  /// mark the start and stop boundaries) as well as a set of lines that connect our start and stop locations
  /// into an appropriate bracket. Also added is a text description
  ///
  ///
  /// Its composite and Not a container by design. The reasoning behind this is that it separates it from
  /// the response we want in situations related to procesing it within the graphics cells. 
  /// 
  /// It also has lengthier requirements related to handling interactions that we wanted to split off from 
  /// GeometericContainer for ease of use and code readability.
  /// 
  /// We decompose composite geometry down into its base elements (broken lines and arcs) and add them the the
  /// larger scene by making them part of the GeometricContainer that the GeometryModel is using.
  /// </summary>
  public interface ICompositeGeometry
  {
    /// <summary>
    /// Breaks the composite into plain lines and arcs so they can be added to a container.
    /// </summary>
    List<IBasicGeometry> Decompose();
  }

  // Used if you must tag (label) any individual geometry with some property or info. Allows use of the
  // dictionary in interactive geometry.
  public interface IGeometryAttributeProvider
  {
    /// <summary>
    /// The indexer reads and writes the same store that Attributes exposes.
    /// </summary>
    object this[string key] { get; set; }
    Dictionary<string, object> Attributes { get; set; }
  }

  /// <summary>
  /// AddToBuffer adds the permanent geometry, while the temporary geometry covers only the picks
  /// that are passed in.
  /// </summary>
  public interface IRenderableGeometryModel
  {
    // expects that our model has data in the permanent buffers set.
    void AddToBuffer(UnifiedBufferRenderedGeometry buffer);

    // Used to draw temporary geometry for a specific pick element ie for interactions where we want to alter some geometry only after
    // some chain of events
    void AddTemporaryGeometryToBuffer(UnifiedBufferRenderedGeometry buffer, List<Pick> pickList);
  }
}
