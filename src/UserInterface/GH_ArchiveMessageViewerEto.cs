/*
 * Dialog that renders an archive's recorded messages as an HTML page in a web view, with toolbar
 * buttons to save that page, mail the messages, open online help and switch between time order and
 * grouping by type. SetArchive stores the archive and draws the page, and the sort toggle redraws
 * it. The save and send handlers read the same stored archive, so SetArchive has to be called
 * before the user can act.
 */
using System;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using GH_IO.Properties;
using GH_IO.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;

namespace GH_IO.UserInterface
{
  /// <summary>
  /// Shows an archive's messages.
  /// </summary>
  public class GH_ArchiveMessageViewerEto : Dialog<bool>
  {
    /// <summary>
    /// Archive whose messages are shown; set only by SetArchive and read by page building, saving
    /// and sending.
    /// </summary>
    private GH_Archive m_archive;

    #region Form controls
    private Button btnCancel;
    private ToolBar tlbTools;
    private ButtonToolItem btnSaveMessages;
    private ButtonToolItem btnSendMessages;
    private ButtonToolItem btnHelp;
    private SeparatorToolItem toolStripSeparator1;
    private CheckToolItem optSortTime;
    private WebView htmlContent;
    #endregion
    /// <summary>
    /// Constructor to create a new archive message viewer window.
    /// </summary>
    public GH_ArchiveMessageViewerEto()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Set the archive whose messages need to be displayed.
    /// </summary>
    public void SetArchive(GH_Archive nArchive)
    {
      if (nArchive is null)
        throw new ArgumentNullException("nArchive instance is a null reference");
      m_archive = nArchive;

      UpdateHTMLBrowser();
    }

    private void UpdateHTMLBrowser()
    {
      // The toggle's state picks the layout: checked lists messages in stored order, unchecked
      // groups them by type.
      htmlContent.LoadHtml(CreateHTML(optSortTime.Checked));
    }

    /// <summary>
    /// Builds the whole page as a list of lines and joins them with the platform newline; the
    /// header, explanation text and contact link are fixed, and only the log section depends on the
    /// archive and the flag.
    /// </summary>
    string CreateHTML(bool bChronological)
    {
      List<string> HDOC = new List<string>();
      HDOC.Add("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");
      HDOC.Add("<HTML>");
      HDOC.Add("<HEAD>");
      HDOC.Add("  <META HTTP-EQUIV=\"CONTENT-TYPE\" CONTENT=\"text/html; charset=UTF-8\">");
      HDOC.Add(" <TITLE>Grasshopper Archive messages</TITLE>");
      HDOC.Add($"  <META NAME=\"GENERATOR\" CONTENT=\"GH_IO.dll ({GH_Archive.GH_IO_Version})\">");
      HDOC.Add("</HEAD>");
      HDOC.Add(string.Empty);
      HDOC.Add(string.Empty);
      HDOC.Add("<BODY LANG=\"en-US\" DIR=\"LTR\">");
      HDOC.Add("<P><FONT COLOR=\"#000080\"><H3>");
      HDOC.Add("Grasshopper Event Log");
      HDOC.Add("</H3></FONT><HR></P>");
      HDOC.Add(string.Empty);

      HDOC.Add(string.Empty);
      HDOC.Add("<P><FONT COLOR=\"#000000\"><FONT SIZE=3 STYLE=\"font-size: 12pt\">");
      HDOC.Add(
        @"This document contains the messages that were recorded during the most recent Grasshopper® file read/write. ");
      HDOC.Add(
        @"Whenever a read/write operation fails or behaves unexpectedly, this summary will be compiled and put on display. ");
      HDOC.Add(@"If you experience problems saving or opening files, please include this log with any bug-report you file. ");
      HDOC.Add(
        @"You can use the Send... button to mail this report directly, or you can save the log and attach it to a personal email message. ");
      HDOC.Add(
        @"This log contains no personal information beyond what you supply, nor any other information that is not directly related to Grasshopper. ");
      HDOC.Add(
        @"</FONT></FONT></P><BR>");
      HDOC.Add(string.Empty);
      HDOC.Add(string.Empty);
      HDOC.Add("<P>");
      HDOC.Add($"<FONT SIZE=3 STYLE=\"font-size: 10pt\"><I><A HREF=\"mailto:{GH_DeveloperDetails.DeveloperContact}?subject=Regarding: Grasshopper IO report.\" TARGET=\"_blank\">");
      HDOC.Add("Developer contact");
      HDOC.Add(@"</A></I></FONT></FONT>");
      HDOC.Add("</P><BR><BR>");
      HDOC.Add(string.Empty);

      // A null message list and an empty one both give the same no-entries section, so the loops
      // below never see null.
      if (m_archive.Messages is null || (m_archive.MessageCount() == 0))
      {
        HDOC.Add("Message log start:");
        HDOC.Add(@"<HR>");
        HDOC.Add("Message log contains no entries...");
      }
      else
      {
        if (bChronological)
        {
          HDOC.Add("Message log start (chronological):");
          HDOC.Add(@"<HR>");
          foreach (GH_Message M in m_archive.Messages)
            CreateHtmlEntry(HDOC, M);
        }
        else
        {
          HDOC.Add("Message log start (type):");
          HDOC.Add(@"<HR>");
          HDOC.Add("Events:");

          // Three passes over the list keep stored order within each group: events, then warnings,
          // then errors; a message of any other type is not listed in this layout.
          foreach (GH_Message M in m_archive.Messages)
            if (M.Type == GH_Message_Type.Event)
              CreateHtmlEntry(HDOC, M);
          HDOC.Add("<BR>");
          HDOC.Add("Warnings:");

          foreach (GH_Message M in m_archive.Messages)
            if (M.Type == GH_Message_Type.warning)
              CreateHtmlEntry(HDOC, M);
          HDOC.Add("<BR>");
          HDOC.Add("Errors:");

          foreach (GH_Message M in m_archive.Messages)
            if (M.Type == GH_Message_Type.error)
              CreateHtmlEntry(HDOC, M);
          HDOC.Add("<BR>");
        }
      }
      HDOC.Add("</BODY>");
      HDOC.Add("</HTML>");

      return string.Join(Environment.NewLine, HDOC);

    }

    /// <summary>
    /// Appends one message as a paragraph coloured by type: white with black text by default,
    /// yellow with black for warnings, dark red with pale pink text for errors.
    /// </summary>
    void CreateHtmlEntry(List<string> doc, GH_Message msg)
    {
      string bcol = "#ffffff";
      string tcol = "#000000";

      switch (msg.Type)
      {
        case GH_Message_Type.warning:
          bcol = "#ffd11b";
          tcol = "#000000";
          break;
        case GH_Message_Type.error:
          bcol = "#be0028";
          tcol = "#ffdcdc";
          break;
      }

      doc.Add(
        $"<P STYLE=\"background: {bcol}\"> <FONT COLOR=\"{tcol}\"><FONT SIZE=3 STYLE=\"font-size: 10pt\">");
      // Encoding makes markup characters in message text, such as < or &, show as text rather than
      // being parsed.
      doc.Add(System.Net.WebUtility.HtmlEncode(msg.Message));
      doc.Add("</FONT></FONT></P>");
    }

    private void btnSaveMessages_Click(object sender, EventArgs e)
    {
      SaveFileDialog D = new SaveFileDialog();
      D.Title = "Export Grasshopper® IO log";
      // Proposes the archive's file name with its extension swapped for .html.
      D.FileName = Path.ChangeExtension(m_archive.FileName, ".html");
      D.Filters.Add(new FileFilter("Grasshopper log (*.html)", ".html"));

      if (D.ShowDialog(this) != DialogResult.Ok) return;

      // The saved page is always chronological, whatever the toggle shows.
      string HTML = CreateHTML(true);
      try
      {
        File.WriteAllText(D.FileName, HTML);
      }
      catch (Exception ex)
      {
        // A write failure is reported in a warning box instead of being thrown out of the handler.
        MessageBox.Show("File could not be written: " + ex.Message, "Save error", MessageBoxButtons.OK, MessageBoxType.Warning);
      }
    }

    /// <summary>
    /// Builds a mailto URI whose body lists each message as its type and text, then hands it to the
    /// shell; any failure, including one from starting the mail client, ends in a warning box.
    /// </summary>
    private void btnSendMessages_Click(object sender, EventArgs e)
    {
      try
      {
        string mail = $"mailto:{GH_DeveloperDetails.DeveloperContact}";
        mail += "?subject=Regarding:%20Grasshopper%20IO%20report";
        mail += @"&body=<Please%20attach%20the%20original%20*.gh%20file>%0A%0A";
        mail += @"----%0A";
        foreach (GH_Message M in m_archive.Messages)
        {
          // Percent, ampersand and hash are escaped in the message text first, percent before the
          // others so the new escapes are not escaped again; spaces and newlines then become %20
          // and %0A, and ? and = are swapped for bracket tags. For a warning reading a=b & c? the
          // body line becomes warning:%20a[eq]b%20%26%20c[qm]%0A.
          string msg = $"{M.Type}:%20{M.Message.Replace("%", "%25").Replace("&", "%26").Replace("#", "%23")}%0A";
          msg = msg.Replace(" ", "%20");
          msg = msg.Replace("?", "[qm]");
          msg = msg.Replace("=", "[eq]");
          msg = msg.Replace(Environment.NewLine, "%0A");
          mail += msg;
        }

        Process.Start(new ProcessStartInfo(mail)
        {
          UseShellExecute = true
        });
      }
      catch (Exception ex)
      {
        MessageBox.Show("Report could not be sent: " + ex.Message, "Send error", MessageBoxButtons.OK, MessageBoxType.Warning);
      }
    }

    /// <summary>
    /// Each toggle rebuilds and reloads the whole page.
    /// </summary>
    private void optSortTime_CheckedChanged(object sender, EventArgs e)
    {
      UpdateHTMLBrowser();
    }

    /// <summary>
    /// Opens a fixed help page through the shell's default handler.
    /// </summary>
    private void btnHelp_Click(object sender, EventArgs e)
    {
      Process.Start(new ProcessStartInfo("http://en.wiki.example/default.aspx/Docs/Grasshopper_FileFormat.html")
      {
        UseShellExecute = true
      });
    }

    /// <summary>
    /// Builds the controls in code; the sort toggle starts checked, so the first page is
    /// chronological. Close ends the dialog with result true. In the layout the web view is the
    /// expanding item, and the null entry in the bottom row is a spacer that pushes Close to the
    /// right edge.
    /// </summary>
    private void InitializeComponent()
    {
      btnCancel = new Button();
      btnCancel.Click += (sender, e) => Close(true);
      btnCancel.Text = "Close";

      tlbTools = new ToolBar();

      btnSaveMessages = new ButtonToolItem();
      btnSaveMessages.Image = EtoResources.SaveMessages;
      btnSaveMessages.Text = "Save…";
      btnSaveMessages.ToolTip = "Save the report as a file.";
      btnSaveMessages.Click += btnSaveMessages_Click;

      btnSendMessages = new ButtonToolItem();
      btnSendMessages.Image = EtoResources.MailMessages;
      btnSendMessages.Text = "Send…";
      btnSendMessages.ToolTip = "Send an email report to the developer.";
      btnSendMessages.Click += btnSendMessages_Click;

      btnHelp = new ButtonToolItem();
      btnHelp.Image = EtoResources.DisplayHelp;
      btnHelp.Text = "Online Help…";
      btnHelp.ToolTip = "Visit the Grasshopper File format webpages.";
      btnHelp.Click += btnHelp_Click;

      toolStripSeparator1 = new SeparatorToolItem();
      toolStripSeparator1.Type = SeparatorToolItemType.FlexibleSpace;

      optSortTime = new CheckToolItem();
      optSortTime.Checked = true;
      optSortTime.Image = EtoResources.SortByTime;
      optSortTime.Text = "Time";
      optSortTime.ToolTip = "Sort messages by time.";
      optSortTime.CheckedChanged += optSortTime_CheckedChanged;

      tlbTools.Items.AddRange(
        btnSaveMessages,
        btnSendMessages,
        btnHelp,
        toolStripSeparator1,
        optSortTime);

      this.htmlContent = new WebView();
      this.htmlContent.Size = new Size(738, 518);

      this.ClientSize = new Size(742, 598);
      this.Maximizable = false;
      this.Minimizable = false;
      this.MinimumSize = new Size(400, 250);
      this.Padding = new Padding(0, 0, 0, 5);
      this.ShowInTaskbar = false;
      this.Title = "Grasshopper Archive Messages";
      this.Resizable = true;
      
      this.ToolBar = tlbTools;
      this.Content = new StackLayout
      {
        Items = { new StackLayoutItem(htmlContent, true), new StackLayout
          {            
            Orientation = Orientation.Horizontal,
            Items = { null, btnCancel },
          }
        },
        HorizontalContentAlignment = HorizontalAlignment.Stretch
      };
    }
  }
}
