namespace GH_IO.Serialization
{
  /// <summary>
  /// Kinds of messages an archive records.
  /// </summary>
  public enum GH_Message_Type
  {
    /// <summary>
    /// The example parses these names case-sensitively, so their mixed case is part of its input.
    /// </summary>
    Event,
    warning,
    error
  }
}
