using Prism.Mvvm;
using QuantumBitDesigns.Core;
using FenreLor;

namespace GarteLio;

/// <summary>
/// This is the collection of contours for the scan TYPE (T1, T2 or T3). There is only one of a type per
/// Slab + PieceCount combination.
/// </summary>
public class ContourCollection : BindableBase
{
    public ContourCollection(ObservableList<Contour> source)
    {
        // Assert only reports a null source; the next line still runs.
        System.Diagnostics.Trace.Assert(source != null);

        // Copies the source, so later changes to the caller's list do not reach Contours.
        var contours = new ObservableList<Contour>(source);

        Contours = contours;
    }

    public ObservableList<Contour> Contours { get; private set; }
}
