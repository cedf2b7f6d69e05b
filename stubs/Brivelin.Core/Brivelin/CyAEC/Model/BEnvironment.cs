// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The buildings of a document; its children are BBuilding objects.</summary>
    [Serializable]
    public class BEnvironment : BaseObject
    {
        private Guid m_currentBuildingGuid;

        public BEnvironment(Document document) : base(document)
        {
        }

        protected BEnvironment(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_currentBuildingGuid = (Guid)info.GetValue("CurrentBuilding", typeof(Guid));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("CurrentBuilding", CurrentBuilding != null ? CurrentBuilding.ObjectGuid : Guid.Empty);
        }

        public ChildObjectList<BBuilding> Buildings
        {
            get { return new ChildObjectList<BBuilding>(this); }
        }

        /// <summary>The building new elements go into: the chosen one, else the first.</summary>
        [NonSerialized] private Terrain m_terrain;

        public Terrain Terrain
        {
            get { return m_terrain ?? (m_terrain = new Terrain(Document)); }
        }

        /// <summary>The foil new buildings are inserted into before they join the environment.</summary>
        public BFoil Foil
        {
            get { return Terrain.Foil; }
        }

        /// <summary>Makes the building one of the environment's buildings.</summary>
        public void AddBuilding(BBuilding building)
        {
            if (building.Parent == this && BaseObjectList.Contains(building))
            {
                return;
            }
            if (building.Parent != null && building.Parent != this)
            {
                building.Parent.BaseObjectList.Remove(building);
            }
            BaseObjectList.Add(building);
        }

        /// <summary>The objects of the type (and its subtypes) in the story (CurrentStory), its building or all buildings.</summary>
        public Brivelin.CyCore.Collections.BaseObjectCollList GetObjects(ObjectSearchScope scope, BStory story, Type type)
        {
            IBaseObject root = scope == ObjectSearchScope.CurrentStory ? story
                : scope == ObjectSearchScope.CurrentBuilding && story != null ? (IBaseObject)story.Building : this;
            var objects = new Brivelin.CyCore.Collections.BaseObjectCollList();
            if (root != null)
                Collect(root, type, objects);
            return objects;
        }

        private static void Collect(IBaseObject parent, Type type, Brivelin.CyCore.Collections.BaseObjectCollList objects)
        {
            foreach (IBaseObject child in parent.BaseObjectList)
            {
                if (type.IsInstanceOfType(child))
                    objects.Add(child);
                Collect(child, type, objects);
            }
        }

        public void RemoveBuilding(BBuilding building)
        {
            BaseObjectList.Remove(building);
        }

        public void RemoveBuilding(BBuilding building, Document.UndoMode undoMode)
        {
            Document.Remove(building, undoMode);
        }

        public BBuilding CurrentBuilding
        {
            get
            {
                List<BBuilding> buildings = Buildings;
                return buildings.Find(b => b.ObjectGuid == m_currentBuildingGuid) ?? (buildings.Count > 0 ? buildings[0] : null);
            }
            set { m_currentBuildingGuid = value != null ? value.ObjectGuid : Guid.Empty; }
        }
    }
}
