// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    [Serializable]
    public class RoomProperties : BaseProperties
    {
        /// <summary>The apartment the room belongs to; null for none.</summary>
        [NonSerialized] private BApartment apartment;

        public BApartment Apartment
        {
            get { return apartment; }
            set { apartment = value; }
        }
    }
}
