// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A story of a building: its level and height, and its foils that hold its elements.</summary>
    [Serializable]
    public class BStory : BaseObject
    {
        private StoryProperties m_props = new StoryProperties();
        private BFoilShell m_foils;
        private Guid m_currentFoilGuid;

        public BStory(Document document, BBuilding building, StoryProperties props, double level)
            : this(document, building, props, level, true)
        {
        }

        /// <summary>A story at the given level; with createFoil it gets a first foil.</summary>
        public BStory(Document document, BBuilding building, StoryProperties props, double level, bool createFoil)
            : base(document)
        {
            Parent = building;
            if (props != null)
            {
                m_props.CopyValuesFrom(props);
            }
            m_props.Level = level;
            m_foils = new BFoilShell(document);
            BaseObjectList.Add(m_foils);
            if (createFoil)
            {
                m_foils.BaseObjectList.Add(new BFoil(document, m_props.ObjectName));
            }
        }

        protected BStory(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_props = (StoryProperties)info.GetValue("Props", typeof(StoryProperties));
            m_currentFoilGuid = (Guid)info.GetValue("CurrentFoil", typeof(Guid));
            foreach (IBaseObject child in BaseObjectList)
            {
                if (child is BFoilShell)
                {
                    m_foils = (BFoilShell)child;
                }
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Props", m_props);
            info.AddValue("CurrentFoil", CurrentFoil != null ? CurrentFoil.ObjectGuid : Guid.Empty);
        }

        public StoryProperties Props
        {
            get { return m_props; }
        }

        /// <summary>The outline of the story's walls seen from the top; tracing it needs the CAD engine, so the stand-in has none.</summary>
        public Brivelin.CyMath.Collections.Poly2List GetOutlineContours()
        {
            return new Brivelin.CyMath.Collections.Poly2List();
        }

        /// <summary>The name that dialogs and lists show for the story.</summary>
        public string DialogTitle
        {
            get { return Name; }
        }

        public override string Name
        {
            get { return m_props.ObjectName; }
            set { m_props.ObjectName = value; }
        }

        public double Level
        {
            get { return m_props.Level; }
        }

        public double Height
        {
            get { return m_props.Height; }
        }

        public BBuilding Building
        {
            get { return Parent as BBuilding; }
        }

        /// <summary>The story's foils (their BaseObjectList holds BFoil objects).</summary>
        public BFoilShell Foils
        {
            get { return m_foils; }
        }

        /// <summary>The foil new elements go into: the chosen one, else the first.</summary>
        public BFoil CurrentFoil
        {
            get
            {
                BFoil first = null;
                foreach (IBaseObject child in m_foils.BaseObjectList)
                {
                    var foil = child as BFoil;
                    if (foil == null)
                    {
                        continue;
                    }
                    if (foil.ObjectGuid == m_currentFoilGuid)
                    {
                        return foil;
                    }
                    first = first ?? foil;
                }
                return first;
            }
            set { m_currentFoilGuid = value != null ? value.ObjectGuid : Guid.Empty; }
        }

		public virtual dynamic Foil { get; set; }

		public virtual void AddRoof(BaseRoof newRoof)
		{
		}
	}
}
