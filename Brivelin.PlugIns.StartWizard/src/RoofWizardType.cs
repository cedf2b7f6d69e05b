namespace Brivelin.PlugIns.StartWizard {
  /// <summary>
  /// The roof the new-project wizard puts on the building.
  /// </summary>
  public enum RoofWizardType {
    /// <summary>No roof</summary>
    Flat,
    /// <summary>No roof, the top story is a loft</summary>
    Attic,
    /// <summary>Pitched eaves on the long sides, gables on the others</summary>
    Gable,
    /// <summary>Pitched eaves on every side</summary>
    Hip,
    /// <summary>One pitched side</summary>
    Shed
  }
}
