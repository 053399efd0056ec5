// Stand-in for Eto.Forms and Eto.Drawing (not served by the package registry here):
// only the members that GH_IO, its example and its tests call, each handed on to Windows Forms.
// The WebView is not a web renderer: it shows the HTML it is given as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using swf = System.Windows.Forms;

namespace Eto
{
  public abstract class Widget
  {
    object native;

    /// <summary>The Windows Forms object this widget hands on to, made when first asked for.</summary>
    public object ControlObject => native ??= CreateControl();

    protected abstract object CreateControl();
  }
}

namespace Eto.Drawing
{
  public class Bitmap
  {
    internal readonly System.Drawing.Bitmap Native;

    public Bitmap(Stream stream) => Native = new System.Drawing.Bitmap(stream);
  }

  public struct Size
  {
    internal readonly System.Drawing.Size Native;

    public Size(int width, int height) => Native = new System.Drawing.Size(width, height);
  }

  public struct Padding
  {
    internal readonly swf.Padding Native;

    public Padding(int left, int top, int right, int bottom) => Native = new swf.Padding(left, top, right, bottom);
  }
}

namespace Eto.Forms
{
  using Eto.Drawing;

  public enum Orientation { Vertical, Horizontal }
  public enum HorizontalAlignment { Left, Stretch }
  public enum SeparatorToolItemType { Divider, FlexibleSpace }
  public enum DialogResult { Ok, Cancel }
  public enum MessageBoxButtons { OK }
  public enum MessageBoxType { Warning }

  public abstract class Control : Widget
  {
    internal swf.Control Native => (swf.Control)ControlObject;

    public Size Size { set => Native.Size = value.Native; }
  }

  public class Dialog<T> : Control
  {
    T result;
    ToolBar toolBar;
    Control content;

    swf.Form Form => (swf.Form)Native;

    protected override object CreateControl() => new swf.Form { StartPosition = swf.FormStartPosition.CenterScreen };

    public string Title { set => Form.Text = value; }
    public Size ClientSize { set => Form.ClientSize = value.Native; }
    public Size MinimumSize { set => Form.MinimumSize = value.Native; }
    public Padding Padding { set => Form.Padding = value.Native; }
    public bool Maximizable { set => Form.MaximizeBox = value; }
    public bool Minimizable { set => Form.MinimizeBox = value; }
    public bool ShowInTaskbar { set => Form.ShowInTaskbar = value; }
    public bool Resizable { set => Form.FormBorderStyle = value ? swf.FormBorderStyle.Sizable : swf.FormBorderStyle.FixedDialog; }

    public ToolBar ToolBar
    {
      get => toolBar;
      set
      {
        toolBar = value;
        Form.Controls.Add((swf.ToolStrip)value.ControlObject);
      }
    }

    public Control Content
    {
      get => content;
      // Setting Content again adds the new control next to the old one instead of replacing it as
      // Eto does, so this stub supports one assignment per dialog.
      set
      {
        content = value;
        value.Native.Dock = swf.DockStyle.Fill;
        Form.Controls.Add(value.Native);
        value.Native.BringToFront(); // docked last, so it fills what the toolbar leaves
      }
    }

    public T ShowModal()
    {
      Form.ShowDialog();
      return result;
    }

    public void Close(T result)
    {
      this.result = result;
      Form.Close();
    }
  }

  public class Button : Control
  {
    protected override object CreateControl() => new swf.Button { AutoSize = true };

    public string Text { set => Native.Text = value; }

    public event EventHandler Click { add => Native.Click += value; remove => Native.Click -= value; }
  }

  public class WebView : Control
  {
    protected override object CreateControl() =>
      new swf.TextBox { Multiline = true, ReadOnly = true, ScrollBars = swf.ScrollBars.Both, WordWrap = false };

    public void LoadHtml(string html)
    {
      var box = (swf.TextBox)Native;
      box.Text = html;
      box.Select(0, 0); // else focus selects all of it
    }
  }

  public class StackLayoutItem
  {
    public StackLayoutItem(Control control, bool expand = false)
    {
      Control = control;
      Expand = expand;
    }

    public Control Control { get; }
    public bool Expand { get; }

    public static implicit operator StackLayoutItem(Control control) => new StackLayoutItem(control);
  }

  public class StackLayout : Control
  {
    public Orientation Orientation { get; set; }
    public HorizontalAlignment HorizontalContentAlignment { get; set; }

    /// <summary>The items in order; a null item is a spacer that takes spare room.</summary>
    public List<StackLayoutItem> Items { get; } = new List<StackLayoutItem>();

    /// <summary>
    /// Orientation and Items are read only once, when ControlObject is first asked for, so items
    /// added after that are never shown, unlike Eto, whose StackLayout updates when its Items
    /// change.
    /// </summary>
    protected override object CreateControl()
    {
      bool horizontal = Orientation == Orientation.Horizontal;
      var table = new swf.TableLayoutPanel
      {
        ColumnCount = horizontal ? Items.Count : 1,
        RowCount = horizontal ? 1 : Items.Count,
        AutoSize = true
      };
      for (int i = 0; i < Items.Count; i++)
      {
        StackLayoutItem item = Items[i];
        var type = item is null || item.Expand ? swf.SizeType.Percent : swf.SizeType.AutoSize;
        if (horizontal)
          table.ColumnStyles.Add(new swf.ColumnStyle(type, 1));
        else
          table.RowStyles.Add(new swf.RowStyle(type, 1));
        if (item?.Control is null)
          continue;
        swf.Control control = item.Control.Native;
        if (HorizontalContentAlignment == HorizontalAlignment.Stretch || item.Expand)
          control.Dock = swf.DockStyle.Fill;
        table.Controls.Add(control, horizontal ? i : 0, horizontal ? 0 : i);
      }
      return table;
    }
  }

  public class ToolBar : Widget
  {
    protected override object CreateControl() => new swf.ToolStrip();

    public ToolItemCollection Items { get; }

    public ToolBar() => Items = new ToolItemCollection(this);
  }

  public class ToolItemCollection : System.Collections.ObjectModel.Collection<ToolItem>
  {
    readonly ToolBar toolBar;

    internal ToolItemCollection(ToolBar toolBar) => this.toolBar = toolBar;

    public void AddRange(params ToolItem[] items)
    {
      foreach (ToolItem item in items)
        Add(item);
    }

    protected override void InsertItem(int index, ToolItem item)
    {
      // Items after a flexible space stand at the right end of the strip.
      if (this.OfType<SeparatorToolItem>().Any(s => s.Type == SeparatorToolItemType.FlexibleSpace))
        item.Native.Alignment = swf.ToolStripItemAlignment.Right;
      base.InsertItem(index, item);
      var strip = (swf.ToolStrip)toolBar.ControlObject;
      strip.Items.Insert(index, item.Native);
      strip.PerformLayout(); // Mono places a right-aligned item by its size without its image until laid out again
    }
  }

  public abstract class ToolItem : Widget
  {
    internal swf.ToolStripItem Native => (swf.ToolStripItem)ControlObject;

    protected override object CreateControl() => new swf.ToolStripButton();

    public string Text { get => Native.Text; set => Native.Text = value; }
    public string ToolTip { set => Native.ToolTipText = value; }
    public Bitmap Image { set => Native.Image = value.Native; }

    public event EventHandler Click { add => Native.Click += value; remove => Native.Click -= value; }
  }

  public class ButtonToolItem : ToolItem
  {
  }

  public class CheckToolItem : ToolItem
  {
    swf.ToolStripButton Button => (swf.ToolStripButton)Native;

    protected override object CreateControl() => new swf.ToolStripButton { CheckOnClick = true };

    public bool Checked { get => Button.Checked; set => Button.Checked = value; }

    public event EventHandler CheckedChanged { add => Button.CheckedChanged += value; remove => Button.CheckedChanged -= value; }
  }

  public class SeparatorToolItem : ToolItem
  {
    protected override object CreateControl() => new swf.ToolStripSeparator();

    public SeparatorToolItemType Type { get; set; }
  }

  public class FileFilter
  {
    internal readonly string Native;

    public FileFilter(string name, params string[] extensions) =>
      Native = name + "|" + string.Join(";", extensions.Select(e => "*" + e));
  }

  public class SaveFileDialog
  {
    readonly swf.SaveFileDialog dialog = new swf.SaveFileDialog();

    public string Title { set => dialog.Title = value; }
    public string FileName { get => dialog.FileName; set => dialog.FileName = value; }
    public List<FileFilter> Filters { get; } = new List<FileFilter>();

    public DialogResult ShowDialog(Control parent)
    {
      dialog.Filter = string.Join("|", Filters.Select(f => f.Native));
      return dialog.ShowDialog(parent.Native) == swf.DialogResult.OK ? DialogResult.Ok : DialogResult.Cancel;
    }
  }

  public static class MessageBox
  {
    /// <summary>
    /// The buttons and type arguments are ignored: every box has one OK button and a warning icon,
    /// whereas Eto shows the buttons and icon that are asked for.
    /// </summary>
    public static void Show(string text, string caption, MessageBoxButtons buttons, MessageBoxType type) =>
      swf.MessageBox.Show(text, caption, swf.MessageBoxButtons.OK, swf.MessageBoxIcon.Warning);
  }
}
