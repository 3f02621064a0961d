namespace TelneVex
{
  /// <summary>
  /// The contours of the layout that a print or export takes along (HardCopyManager.Contours).
  /// </summary>
  public class ContourManager
  {
  }
}
