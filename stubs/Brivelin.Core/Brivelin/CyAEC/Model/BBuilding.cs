// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A building of a document's environment; its stories are its children, lowest first.</summary>
    [Serializable]
    public class BBuilding : BaseObject
    {
        private BuildingProperties m_props = new BuildingProperties();
        private Guid m_currentStoryGuid;

        public BBuilding(Document document, BEnvironment environment) : base(document)
        {
            Parent = environment;
        }

        protected BBuilding(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_props = (BuildingProperties)info.GetValue("Props", typeof(BuildingProperties));
            m_currentStoryGuid = (Guid)info.GetValue("CurrentStory", typeof(Guid));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Props", m_props);
            info.AddValue("CurrentStory", CurrentStory != null ? CurrentStory.ObjectGuid : Guid.Empty);
        }

        public BuildingProperties Props
        {
            get { return m_props; }
        }

        public override string Name
        {
            get { return m_props.ObjectName; }
            set { m_props.ObjectName = value; }
        }

        public List<BStory> Stories
        {
            get
            {
                var stories = new List<BStory>();
                foreach (IBaseObject child in BaseObjectList)
                {
                    if (child is BStory)
                    {
                        stories.Add((BStory)child);
                    }
                }
                return stories;
            }
        }

        /// <summary>The story new elements go into: the chosen one, else the lowest.</summary>
        public BStory CurrentStory
        {
            get
            {
                List<BStory> stories = Stories;
                return stories.Find(s => s.ObjectGuid == m_currentStoryGuid) ?? (stories.Count > 0 ? stories[0] : null);
            }
            set { m_currentStoryGuid = value != null ? value.ObjectGuid : Guid.Empty; }
        }

        /// <summary>Adds a story on top of the highest one, with one foil.</summary>
        public BStory AddStory(StoryProperties props)
        {
            List<BStory> stories = Stories;
            BStory top = stories.Count > 0 ? stories[stories.Count - 1] : null;
            double level = top != null ? top.Level + top.Height : m_props.BaseLevel;
            var story = new BStory(Document, this, props, level);
            Document.Insert(story, this, Document.UndoMode.Standard);
            return story;
        }

        public void RemoveStory(BStory story)
        {
            Document.Remove(story, Document.UndoMode.Standard);
        }
    }
}
