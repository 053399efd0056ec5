namespace GH_IO.Serialization
{
  /// <summary>
  /// A message recorded by an archive during a read or write.
  /// </summary>
  public class GH_Message
  {
    /// <summary>
    /// Create a new message.
    /// </summary>
    public GH_Message(string message, GH_Message_Type type)
    {
      // Neither value is checked: the text may be null or empty, and the type any cast number.
      Message = message;
      Type = type;
    }

    /// <summary>
    /// Gets the text of the message.
    /// </summary>
    public string Message { get; }

    /// <summary>
    /// Gets the kind of the message.
    /// </summary>
    public GH_Message_Type Type { get; }
  }
}
