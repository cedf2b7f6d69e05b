namespace Brivelin.PlugIns.StartWizard {
  /// <summary>
  /// What closed the start wizard dialog.
  /// </summary>
  public enum StartWizardClosingReason {
    /// <summary>Closed without a choice, or a project of the carousel was opened</summary>
    None,
    /// <summary>The new-project wizard is to follow</summary>
    ProjectWizard,
    /// <summary>The video tutorials are to be shown</summary>
    VideoTutorial
  }
}
