// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A foil of a story.</summary>
    [Serializable]
    public class BFoilAEC : BFoil
    {
        public BFoilAEC(Document document, BStory story, string name, WorkingPlane workingPlane) : base(document, name)
        {
            Story = story;
            WorkingPlane = workingPlane;
        }

        protected BFoilAEC(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The story the foil belongs to: the one whose foils hold it, else the one it was made for.</summary>
        public BStory Story
        {
            get { return AECManager.GetStoryFromFoil(this) ?? m_story; }
            private set { m_story = value; }
        }

        [NonSerialized] private BStory m_story;

        /// <summary>The properties of the foil's story (its level).</summary>
        public virtual StoryProperties Props
        {
            get { return Story != null ? Story.Props : null; }
        }
    }
}
