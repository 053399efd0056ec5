namespace GH_IO.Properties
{
  /// <summary>
  /// Marks the assembly that holds the embedded images.
  /// </summary>
  internal class Resources
  {
  }
}
