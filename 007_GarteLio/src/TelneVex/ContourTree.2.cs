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
      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourModify()
        : base((IAbstractStateChangeOriginator) null)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourModify(IAbstractStateChangeOriginator target, NestContour contour) : base(target) 
      {

      }

      public override bool NoChange
      {
        // An edit counts as no change whenever it is not visible, so a hidden modification is
        // treated as empty by whatever reads NoChange.
        [MethodImpl(MethodImplOptions.NoInlining)] get => !this.IsVisible;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override object Clone() => (object) null;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() => (string) null;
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
      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourAddRemoveChange()
        : base((IAbstractStateChangeOriginator) null)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ContourAddRemoveChange(
        IAbstractStateChangeOriginator target,
        bool isAdd,
        NestContour contour,
        int parentID,
        int nodeIndex) : base(target)
      {

      }

      public override bool NoChange
      {
        // Same rule as ContourModify: an add or remove that is not visible reports no change.
        [MethodImpl(MethodImplOptions.NoInlining)] get => !this.IsVisible;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override object Clone() => (object) null;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() => (string) null;
    }
  }
}
