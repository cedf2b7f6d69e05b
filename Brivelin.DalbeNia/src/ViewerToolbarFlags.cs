using System;

namespace Brivelin.DalbeNia
{
  /// <summary>
  /// Available toolbar flags for the DocumentViewer dialog.
  /// </summary>
  [Flags]
  public enum ViewerToolbarFlags
  {
    /// <summary>
    /// No toolbar flags are set.
    /// </summary>
    None = 0x0,
  }
}
