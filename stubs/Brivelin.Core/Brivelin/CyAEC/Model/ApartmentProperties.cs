// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Hatchures;

namespace Brivelin.CyAEC.Model
{
    /// <summary>An apartment's properties: its name, its rooms and how its rooms are filled in its plan.</summary>
    [Serializable]
    public class ApartmentProperties : BaseProperties
    {
        [NonSerialized] private RoomList rooms = new RoomList();

        public ApartmentProperties()
        {
            ObjectName = "Apartment";
        }

        public RoomList Rooms
        {
            get { return rooms ?? (rooms = new RoomList()); }
        }

        /// <summary>Whether the apartment is closed off from the rest of its building.</summary>
        public bool IsEnclosed { get; set; } = true;

        public HatchFillProperties RoomRepresentationFillProperties { get; set; } = new HatchFillProperties();

    }
}
