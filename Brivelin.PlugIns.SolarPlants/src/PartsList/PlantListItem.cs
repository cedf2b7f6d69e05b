/*
 * Combo-box entry that pairs a plant's Guid with its display name; the Guid is fixed at
 * construction, while the Name can change.
 */
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    /// <summary>
    /// List item for combo box
    /// </summary>
    [Serializable]
    public class PlantListItem : ISerializable
    {
        private readonly Guid _guid;
        private string _name;

        public PlantListItem(Guid guid, string name)
        {
            _guid = guid;
            _name = name;
        }

        /// <summary>
        /// Reads the "Name" and "Guid" entries that GetObjectData writes; the key names must match
        /// in both places.
        /// </summary>
        protected PlantListItem(SerializationInfo info, StreamingContext context)
        {
            
            _name = info.GetString("Name");
            _guid = (Guid) info.GetValue("Guid", typeof(Guid));
        }

        public PlantListItem(PlantListItem source)
        {
            _name = source.Name;
            _guid = source.Guid;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Guid Guid
        {
            get { return _guid; }
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Guid", _guid);
            info.AddValue("Name", _name);
        }
    }
}
