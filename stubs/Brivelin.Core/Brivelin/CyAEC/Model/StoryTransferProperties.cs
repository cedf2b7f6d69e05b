// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A new story to be put above or below a story: its properties and where it goes.</summary>
    [Serializable]
    public class StoryTransferProperties : BaseProperties
    {
        public StoryTransferProperties()
        {
            StoryProps = new StoryProperties();
        }

        public StoryTransferProperties(BStory sourceStory)
        {
            SourceStory = sourceStory;
            StoryProps = new StoryProperties();
            ObjectName = sourceStory.Props.ObjectName;
        }

        /// <summary>The story the new one goes above or below.</summary>
        public BStory SourceStory { get; private set; }

        /// <summary>Whether the new story goes above the source story (else below it).</summary>
        public bool Above { get; set; } = true;

        public StoryProperties StoryProps { get; private set; }

        /// <summary>The defaults of a new story: the source story's properties.</summary>
        public void ReadDefaults(CyDialogDefaultsEventArgs e)
        {
            StoryProps.CopyValuesFrom(SourceStory.Props);
        }
    }
}
