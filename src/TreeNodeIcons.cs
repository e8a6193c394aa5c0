namespace Talvavan.BREWMPVsPkg
{
  /// <summary>
  /// The icons for the file tree viewer.
  /// </summary>
  internal struct TreeNodeIcons
  {
    /// <summary>
    /// Icon for a directory that is open.
    /// </summary>
    public const string DirectoryOpen = "directory_open.bmp";

    /// <summary>
    /// Icon for a directory that is closed.
    /// </summary>
    public const string DirectoryClosed = "directory_closed.bmp";

    /// <summary>
    /// Icon for when representing a file that is missed.
    /// </summary>
    public const string MissingFileIcon = "16x16_icon_exclamation.bmp";
  }
}
