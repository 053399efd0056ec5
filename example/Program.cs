using System;
using GH_IO.Serialization;
using GH_IO.UserInterface;

namespace Example
{
  /// <summary>
  /// Does the host's part: shows the viewer on an archive whose messages are given
  /// as arguments, each written Type:text (Event:..., warning:..., error:...).
  /// </summary>
  internal static class Program
  {
    [STAThread]
    private static void Main(string[] args)
    {
      var archive = new GH_Archive { FileName = "example.gh" };
      foreach (string arg in args)
      {
        // Only the first colon splits, so the text may hold more colons; an argument without one
        // makes Substring throw.
        int colon = arg.IndexOf(':');
        // Enum.Parse is case-sensitive here, so types must be written exactly Event, warning or
        // error.
        var type = (GH_Message_Type)Enum.Parse(typeof(GH_Message_Type), arg.Substring(0, colon));
        archive.Messages.Add(new GH_Message(arg.Substring(colon + 1), type));
      }

      var viewer = new GH_ArchiveMessageViewerEto();
      viewer.SetArchive(archive);
      viewer.ShowModal();
    }
  }
}
