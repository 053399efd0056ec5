/*
 * Tests the message viewer through the Windows Forms objects behind the Eto stub. Each test builds
 * an archive from given messages and passes it to the viewer with SetArchive. It then either reads
 * the generated HTML from the text box that stands in for the WebView, or clicks native controls.
 * ShowModal blocks until the form closes, so tests that show the dialog hook the form's Shown
 * event to act from inside the modal loop.
 */
using System;
using System.IO;
using System.Linq;
using Eto.Forms;
using GH_IO.Serialization;
using GH_IO.UserInterface;
using Xunit;

namespace GH_IO.Tests
{
  public class ArchiveMessageViewerTests
  {
    static GH_ArchiveMessageViewerEto Viewer(params GH_Message[] messages) => Viewer("test.gh", messages);

    static GH_ArchiveMessageViewerEto Viewer(string fileName, params GH_Message[] messages)
    {
      var archive = new GH_Archive { FileName = fileName };
      archive.Messages.AddRange(messages);
      var viewer = new GH_ArchiveMessageViewerEto();
      viewer.SetArchive(archive);
      return viewer;
    }

    static GH_ArchiveMessageViewerEto ViewerOfThree() => Viewer(
      new GH_Message("Chunk <Thumbnail> missing", GH_Message_Type.warning),
      new GH_Message("Component A & B could not be read", GH_Message_Type.error),
      new GH_Message("Reading definition", GH_Message_Type.Event));

    /// <summary>
    /// Relies on the viewer's layout: Content is a StackLayout whose item 0 holds the message view
    /// and whose item 1 holds a row of buttons.
    /// </summary>
    static StackLayoutItem Item(Control layout, int index) => ((StackLayout)layout).Items[index];

    /// <summary>
    /// The stub's WebView is a TextBox, so its Text is exactly the HTML string the viewer passed to
    /// LoadHtml.
    /// </summary>
    static string Shown(GH_ArchiveMessageViewerEto viewer) =>
      ((System.Windows.Forms.TextBox)Item(viewer.Content, 0).Control.ControlObject).Text;

    /// <summary>
    /// Finds the first ordinal occurrence of each part, then checks that none is missing and that
    /// the positions rise; positions 5, 20, 12 fail because 12 comes after 20.
    /// </summary>
    static void AssertInOrder(string text, params string[] parts)
    {
      int[] at = parts.Select(p => text.IndexOf(p, StringComparison.Ordinal)).ToArray();
      Assert.DoesNotContain(-1, at);
      Assert.Equal(at.OrderBy(i => i), at);
    }

    [Fact]
    public void ShowsMessagesInRecordedOrderEncodedAndColoured()
    {
      string html = Shown(ViewerOfThree());

      AssertInOrder(html,
        "Message log start (chronological):",
        "background: #ffd11b", "Chunk &lt;Thumbnail&gt; missing",
        "background: #be0028", "Component A &amp; B could not be read",
        "background: #ffffff", "Reading definition");
    }

    [Fact]
    public void ClearingTimeGroupsMessagesByType()
    {
      GH_ArchiveMessageViewerEto viewer = ViewerOfThree();

      // Unchecking the Time item must rebuild the log grouped as Events, Warnings, Errors,
      // whatever order the messages were recorded in.
      viewer.ToolBar.Items.OfType<CheckToolItem>().Single(i => i.Text == "Time").Checked = false;

      AssertInOrder(Shown(viewer),
        "Message log start (type):",
        "Events:", "Reading definition",
        "Warnings:", "Chunk &lt;Thumbnail&gt; missing",
        "Errors:", "Component A &amp; B could not be read");
    }

    [Fact]
    public void EmptyArchiveAndNullArchive()
    {
      Assert.Contains("Message log contains no entries...", Shown(Viewer()));
      Assert.Throws<ArgumentNullException>(() => new GH_ArchiveMessageViewerEto().SetArchive(null));
    }

    [Fact]
    public void CloseEndsShowModalWithTrue()
    {
      GH_ArchiveMessageViewerEto viewer = Viewer();
      // Item 1 of the content is the button row, and item 1 of that row is the button that closes
      // the dialog.
      var close = (Button)Item(Item(viewer.Content, 1).Control, 1).Control;
      ((System.Windows.Forms.Form)viewer.ControlObject).Shown +=
        (sender, e) => ((System.Windows.Forms.Button)close.ControlObject).PerformClick();

      Assert.True(viewer.ShowModal());
    }

    [Fact]
    public void SaveProposesAnHtmlFileBesideTheArchive()
    {
      // A fresh random folder means the proposed test.html cannot already exist, and it keeps the
      // check below free of files left by earlier runs.
      string archive = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "test.gh");
      GH_ArchiveMessageViewerEto viewer = Viewer(archive, new GH_Message("Reading definition", GH_Message_Type.Event));
      var form = (System.Windows.Forms.Form)viewer.ControlObject;
      // The save dialog is modal, so PerformClick below does not return until it closes. The timer
      // ticks inside that dialog's loop and clicks the AcceptButton of the last open form, if one
      // is set, which accepts the proposed name.
      var accept = new System.Windows.Forms.Timer { Interval = 200 };
      accept.Tick += (sender, e) =>
        System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last().AcceptButton?.PerformClick();
      form.Shown += (sender, e) =>
      {
        accept.Start();
        ((System.Windows.Forms.ToolStripItem)viewer.ToolBar.Items.Single(i => i.Text == "Save…").ControlObject).PerformClick();
        accept.Stop();
        // Closing with true ends ShowModal below once the save has run.
        viewer.Close(true);
      };
      viewer.ShowModal();

      // Only a report beside the archive is written: for test.gh the file is test.html, and
      // test.gh itself is never created.
      Assert.False(File.Exists(archive));
      Assert.Contains("Reading definition", File.ReadAllText(Path.ChangeExtension(archive, ".html")));
    }
  }
}
