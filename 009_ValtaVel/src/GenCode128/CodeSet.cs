namespace GenCode128
{
  /// <summary>
  /// Code sets specifier
  /// </summary>
  public enum CodeSet
  {
    /// <summary>
    /// Code set A
    /// </summary>
    CodeA,
    /// <summary>
    /// Code set B
    /// </summary>
    CodeB      
  }
}
