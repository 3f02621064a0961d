using System;

namespace LumenWorks.Framework.IO.Csv
{
  #region MissingFieldAction
  /// <summary>
  /// Specifies the action to take in case of missing field while parsing
  /// </summary>
  public enum MissingFieldAction
  {
    /// <summary>
    /// Throws a ParserException
    /// </summary>
    ParseError,
    /// <summary>
    /// Replaces the missing field by an empty string or null if EmptyStringAsNull is enabled
    /// </summary>
    ReplaceByEmpty,
    /// <summary>
    /// Replaces the missing field by null
    /// </summary>
    ReplaceByNull
  }
  #endregion

  #region ParseErrorAction
  /// <summary>
  /// Specifies the action to take in case of parse error
  /// </summary>
  public enum ParseErrorAction
  {
    /// <summary>
    /// Raises the ParseError event
    /// </summary>
    RaiseEvent,
    /// <summary>
    /// Try to advance to the next line
    /// </summary>
    /// <remarks>ParseError event may or not be raised (according to the EventAction parameter passed to the ParseError event)</remarks>
    AdvanceToNextLine,
    /// <summary>
    /// Throws a ParserException
    /// </summary>
    ThrowException
  }
  #endregion

  #region ValueTrimmingOptions
  /// <summary>
  /// Specifies the type of trimming to apply on values.
  /// </summary>
  /// <remarks>This is a flag enumeration. Use bitwise operators to combine enumeration values</remarks>
  [Flags()]
  public enum ValueTrimmingOptions
  {
    /// <summary>
    /// No trimming
    /// </summary>
    None = 0,
    /// <summary>
    /// Only unquoted values have to be trimmed
    /// </summary>
    UnquotedOnly = 1,
    /// <summary>
    /// Only quoted values have to be trimmed (this includes white spaces outside quotes and white spaces inside quotes)
    /// </summary>
    QuotedOnly = 2,
    /// <summary>
    /// Both unquoted and quoted values have to be trimmed
    /// </summary>
    All = UnquotedOnly | QuotedOnly
  }
  #endregion
}
