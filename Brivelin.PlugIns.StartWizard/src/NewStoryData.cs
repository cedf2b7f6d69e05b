/*
 * Wizard data listing the new building's stories by name and height, starting with one default
 * story.
 */
namespace Brivelin.PlugIns.StartWizard {
  using System;
  using System.Collections.Generic;
  using Brivelin.CyGUI.Base;

  /// <summary>
  /// The wizard's page about the stories of the new building, the first one at the bottom.
  /// </summary>
  [Serializable]
  public class NewStoryData : CyDialogData {
    public NewStoryData() {
      StoryData = new List<StoryInfo>();
      // The default story is 2.75 high and carries the localized default name.
      StoryData.Add(new StoryInfo(ResourceHelper.GetString("strDefaultStoryName"), 2.75));
    }

    public override string DialogTitle {
      get { return ResourceHelper.GetString("strNewStory"); }
    }

    public List<StoryInfo> StoryData { get; set; }

    /// <summary>
    /// Copies each entry into a fresh StoryInfo, so the target's list shares no entries; a target
    /// of another type is ignored, and a null StoryData throws in the loop.
    /// </summary>
    public override void CopyValuesTo(CyDialogData destination) {
      NewStoryData target = destination as NewStoryData;
      if (target != null) {
        target.StoryData = new List<StoryInfo>();
        foreach (StoryInfo info in StoryData) {
          target.StoryData.Add(new StoryInfo(info.Name, info.Height));
        }
      }
    }

    public override object Clone() {
      NewStoryData clone = new NewStoryData();
      CopyValuesTo(clone);
      return clone;
    }
  }
}
