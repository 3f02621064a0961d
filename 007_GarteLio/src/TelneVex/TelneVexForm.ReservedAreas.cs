using GarviZo;
using GarteLio;
using System.Collections.Generic;
using System.Windows.Input;

namespace TelneVex
{
  /// <summary>
  /// The reserved-area half of the form: the sizes, lengths and patterns the reserved-area panel
  /// edits, and the reserved areas generated from the patterns.
  /// </summary>
  public partial class TelneVexForm
  {
    /// <summary>
    /// Snap mode of reserved-area placement picked in the panel: 1 no snap, 2 snap grid, 3 specified size,
    /// 4 the kept lengths, 5 the rectangle patterns.
    /// </summary>
    public int reservedAreaSnapMode = 1;

    /// <summary>
    /// Widths (cx) and heights (cy) entered for new reserved-area rectangles, taken pair by pair;
    /// the panel makes the lists on first use.
    /// </summary>
    public List<double> cx_sizes;
    public List<double> cy_sizes;

    /// <summary>
    /// The reserved-area rectangle patterns: X is the width, Y the height.
    /// </summary>
    public List<BasicPoint> resAreaPatterns = new List<BasicPoint>();

    /// <summary>
    /// Index of the pattern selected in the panel's list; -1 when none is.
    /// </summary>
    public int selectedPatternIndex = -1;

    /// <summary>
    /// The length entered for a new reserved length, and the lengths kept.
    /// </summary>
    public double reservedLength;
    public List<double> reservedLengths = new List<double>();

    /// <summary>
    /// The reserved areas the last generation laid out; cancelling drops them.
    /// </summary>
    public List<ReservedArea> generatedReservedAreas = new List<ReservedArea>();

    public void SelectSnapToGridBtn(int mode)
    {
      reservedAreaSnapMode = mode;
    }

    /// <summary>
    /// Lays one reserved area per pattern in a row along X from the slab origin, each beside the last.
    /// </summary>
    public void ExecuteGenerateReservedAreas()
    {
      generatedReservedAreas.Clear();
      double x = 0;
      foreach (BasicPoint pat in resAreaPatterns)
      {
        generatedReservedAreas.Add(new ReservedArea(new BasicPoint(x, 0), new BasicPoint(x + pat.X, pat.Y)));
        x += pat.X;
      }
      SetGeneralStatusText(generatedReservedAreas.Count + " reserved areas generated.");
    }

    public void CancelGenerateReservedAreas()
    {
      generatedReservedAreas.Clear();
    }

    public void AddReservedLength()
    {
      if (!reservedLengths.Contains(reservedLength))
        reservedLengths.Add(reservedLength);
    }

    public void RemoveReservedLength()
    {
      reservedLengths.Remove(reservedLength);
    }

    /// <summary>
    /// The form holds one status output, the one quick help writes to.
    /// </summary>
    public void SetGeneralStatusText(string text)
    {
      SetStatusText(text);
    }

    /// <summary>
    /// Adds a pattern for each entered width and height pair, then clears the entries.
    /// </summary>
    public void AddReservedArea(object sender, MouseEventArgs e)
    {
      for (int i = 0; i < cx_sizes.Count && i < cy_sizes.Count; i++)
        resAreaPatterns.Add(new BasicPoint(cx_sizes[i], cy_sizes[i]));
      cx_sizes.Clear();
      cy_sizes.Clear();
    }

    public void RemovePatternSelected()
    {
      if (selectedPatternIndex < 0 || selectedPatternIndex >= resAreaPatterns.Count)
        return;
      resAreaPatterns.RemoveAt(selectedPatternIndex);
      selectedPatternIndex = -1;
    }
  }
}
