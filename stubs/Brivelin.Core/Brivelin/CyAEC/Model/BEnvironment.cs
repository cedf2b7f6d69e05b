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

        public List<BBuilding> Buildings
        {
            get
            {
                var buildings = new List<BBuilding>();
                foreach (IBaseObject child in BaseObjectList)
                {
                    if (child is BBuilding)
                    {
                        buildings.Add((BBuilding)child);
                    }
                }
                return buildings;
            }
        }

        /// <summary>The building new elements go into: the chosen one, else the first.</summary>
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
