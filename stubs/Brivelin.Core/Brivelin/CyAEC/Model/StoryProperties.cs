// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The values of a story: name, level of its floor and height.</summary>
    [Serializable]
    public class StoryProperties : BaseProperties
    {
        public double Level { get; set; }
        public double Height { get; set; } = 2.5;

        /// <summary>The floor's height that the story's elements start from.</summary>
        public double FloorHeightPreset { get; set; }

        /// <summary>The name of a new story above (below) another.</summary>
        public void SetDefaultName(bool above)
        {
            ObjectName = above ? "New story above" : "New story below";
        }

        public void CopyValuesFrom(StoryProperties source)
        {
            ObjectName = source.ObjectName;
            Level = source.Level;
            Height = source.Height;
        }

        public virtual double CeilingHeightPreset { get; set; }

        public bool ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
        {
        	Brivelin.CyUtil.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
        	if (category == null)
        		return false;
        	CeilingHeightPreset = category.GetValue("CeilingHeightPreset", CeilingHeightPreset);
        	return true;
        }
    }
}
