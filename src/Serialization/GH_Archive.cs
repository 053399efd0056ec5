using System;
using System.Collections.Generic;

namespace GH_IO.Serialization
{
  /// <summary>
  /// An archive, and the messages it recorded during a file read/write.
  /// </summary>
  public class GH_Archive
  {
    /// <summary>
    /// Gets the version of GH_IO.
    /// </summary>
    public static Version GH_IO_Version => typeof(GH_Archive).Assembly.GetName().Version;

    /// <summary>
    /// Gets or sets the file this archive was read from or written to.
    /// </summary>
    public string FileName { get; set; }

    /// <summary>
    /// Gets the recorded messages, in the order they were recorded.
    /// </summary>
    public List<GH_Message> Messages { get; } = new List<GH_Message>();

    /// <summary>
    /// Gets the number of recorded messages.
    /// </summary>
    public int MessageCount()
    {
      // Same as Messages.Count, so messages added straight to the list are counted too; an archive
      // with none gives zero.
      return Messages.Count;
    }
  }
}
