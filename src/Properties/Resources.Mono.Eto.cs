/*
 * Loads bitmaps embedded in the assembly as manifest resources under the GH_IO.Images prefix; each
 * property access opens the resource stream again and builds a new Eto bitmap.
 */
namespace GH_IO.Properties {
  internal static class EtoResources {
    private static Eto.Drawing.Bitmap Resource(string name) {
      name = $"GH_IO.Images.{name}";
      return new(typeof(Resources).Assembly.GetManifestResourceStream(name));
    }

    public static Eto.Drawing.Bitmap DisplayHelp => Resource("DisplayHelp.png");
    public static Eto.Drawing.Bitmap MailMessages => Resource("MailMessages.png");
    public static Eto.Drawing.Bitmap SaveMessages => Resource("SaveMessages.png");
    public static Eto.Drawing.Bitmap SortByTime => Resource("SortByTime.png");
    public static Eto.Drawing.Bitmap ToolbarIcons => Resource("ToolbarIcons.xar");
  }
}
