namespace Brivelin.PlugIns.StartWizard {
  using System;

  /// <summary>
  /// Name and height of one story of the new project.
  /// </summary>
  [Serializable]
  public class StoryInfo {
    public StoryInfo(string name, double height) {
      Name = name;
      Height = height;
    }

    public string Name { get; set; }

    public double Height { get; set; }

    public override string ToString() {
      return Name;
    }
  }
}
