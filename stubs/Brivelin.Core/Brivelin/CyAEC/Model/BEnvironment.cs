// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The buildings of a document; its children are BBuilding objects.</summary>
    [Serializable]
    public class BEnvironment : AECEnvironment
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
        private Terrain m_terrain;

        /// <summary>The terrain, made on first use; read from a file its foil (outside the document's foils) takes the document.</summary>
        public Terrain Terrain
        {
            get
            {
                if (m_terrain != null && m_terrain.Foil.Document == null)
                    m_terrain.Foil.Document = Document;
                return m_terrain ?? (m_terrain = new Terrain(Document));
            }
        }

        /// <summary>The foil new buildings are inserted into before they join the environment.</summary>
        public override BFoil Foil
        {
            get { return Terrain.Foil; }
        }

        /// <summary>
        /// The objects of exactly the type: in the whole document, or below <paramref name="root"/> (004's timber list asks
        /// for the roof shapes and the extended roof shapes one after the other and joins the two lists).
        /// </summary>
        public BaseObjectCollList GetObjects(ObjectSearchScope scope, IBaseObject root, Type objectType)
        {
            return GetObjects(scope, root, objectType, false);
        }

        private BaseObjectCollList ObjectsOfTypeOrDerived(ObjectSearchScope scope, IBaseObject root, Type objectType)
        {
            var list = new BaseObjectCollList();
            if (scope == ObjectSearchScope.ActiveStory)
            {
                // The foils of the story handed in, or of the current story of the building handed in (or of the current building).
                BStory story = root as BStory;
                BBuilding building = root as BBuilding ?? CurrentBuilding;
                if (story == null && building != null)
                    story = building.CurrentStory;
                root = story != null ? story.Foils : null;
                if (root == null)
                    return list;
            }
            IBaseObject[] roots = scope == ObjectSearchScope.Everthing || root == null
                ? new IBaseObject[] { Document.DocumentGroup, Document.FoilShell }
                : new[] { root };
            foreach (IBaseObject start in roots)
                foreach (IBaseObject baseObject in Document.GetAllObjects(start))
                    if (objectType.IsInstanceOfType(baseObject) && !list.Contains(baseObject))
                        list.Add(baseObject);
            return list;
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

        /// <summary>The objects of the type, or (with <paramref name="includeDerivedTypes"/> false) of exactly that type, where <paramref name="scope"/> says.</summary>
        public BaseObjectCollList GetObjects(ObjectSearchScope scope, IBaseObject root, Type objectType, bool includeDerivedTypes)
        {
            BaseObjectCollList list = ObjectsOfTypeOrDerived(scope, root, objectType);
            if (!includeDerivedTypes)
                list.RemoveAll(o => o.GetType() != objectType);
            return list;
        }

        /// <summary>The first object of the type (or derived from it) whose plan covers <paramref name="position"/> (<see cref="ViewMap2D.GetPlanOutline"/>: a wall between its faces, a ceiling inside its contour).</summary>
        public IBaseObject GetObjectAtPos(ObjectSearchScope scope, IBaseObject root, Type objectType, Brivelin.CyMath.Vector2 position)
        {
            foreach (IBaseObject baseObject in ObjectsOfTypeOrDerived(scope, root, objectType))
            {
                Brivelin.CyMath.Geo2D.Poly2 plan = ViewMap2D.GetPlanOutline(baseObject);
                if (plan != null && plan.IsPointInside(position))
                    return baseObject;
            }
            return null;
        }
    }
}
