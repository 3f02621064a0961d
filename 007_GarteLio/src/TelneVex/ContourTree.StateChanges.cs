/*
 * Records edits to a ContourTree as state-change objects: a modification of one NestContour, or
 * its addition or removal together with a parent ID and node index. Each of the two change classes
 * stores its originator in target. Each reports NoChange whenever no contour is set. Both clone
 * shallowly.
 */
using PririRen;
using GarviZo;
using CalvoTia;
using GarteLio;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace TelneVex
{
  public partial class ContourTree : IAbstractStateChangeOriginator
  {
    [DebuggerDisplay("ContourTree: modify contour {contour.UniqueID}")]
    public class ContourModify : AbstractStateChange
    {
      /// <summary>
      /// The modified contour; a change without one is not shown.
      /// </summary>
      public NestContour contour;

      /// <summary>
      /// The parameterless constructor leaves contour null, so such an instance reports NoChange
      /// until contour is assigned.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourModify()
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourModify(IAbstractStateChangeOriginator target, NestContour contour)
      {
        this.target = target;
        this.contour = contour;
      }

      public bool IsVisible => this.contour != null;

      public override bool NoChange
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get => !this.IsVisible;
      }

      /// <summary>
      /// MemberwiseClone copies only the fields, so the clone and the original refer to the same
      /// NestContour and target.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override object Clone() => this.MemberwiseClone();

      /// <summary>
      /// With a null contour the concatenation yields just "Modify contour ", since concatenating
      /// null adds nothing.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() => "Modify contour " + this.contour;
    }

    internal struct RotationStep
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      public RotationStep(GarviZo.Unit.Degree delta, BasicPoint vertex)
      {
      }
    }

    public class ContourAddRemoveChange : AbstractStateChange
    {
      /// <summary>
      /// Whether the contour was added (or removed), under which parent and at which place.
      /// </summary>
      public bool isAdd;
      public NestContour contour;
      public int parentID;
      public int nodeIndex;

      /// <summary>
      /// Like ContourModify, an instance built this way has a null contour and reports NoChange.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourAddRemoveChange()
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourAddRemoveChange(
        IAbstractStateChangeOriginator target,
        bool isAdd,
        NestContour contour,
        int parentID,
        int nodeIndex)
      {
        this.target = target;
        this.isAdd = isAdd;
        this.contour = contour;
        this.parentID = parentID;
        this.nodeIndex = nodeIndex;
      }

      public bool IsVisible => this.contour != null;

      public override bool NoChange
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get => !this.IsVisible;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override object Clone() => this.MemberwiseClone();

      /// <summary>
      /// isAdd picks the verb; for example, isAdd false with a null contour gives "Remove contour
      /// ".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() => (this.isAdd ? "Add contour " : "Remove contour ") + this.contour;
    }
  }
}
