namespace GH_IO
{
  /// <summary>
  /// How to reach the developer of GH_IO.
  /// </summary>
  public static class GH_DeveloperDetails
  {
    /// <summary>
    /// E-mail address that archive reports are sent to.
    /// </summary>
    public const string DeveloperContact = "gh_io@example.com";
  }
}
