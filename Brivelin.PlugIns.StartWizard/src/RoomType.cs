namespace Brivelin.PlugIns.StartWizard {
  /// <summary>
  /// How the plan of the new project starts.
  /// </summary>
  public enum RoomType {
    /// <summary>The user draws the walls himself</summary>
    Free,
    /// <summary>A rectangular contour of the plan's size is placed</summary>
    Rectangle
  }
}
