/*
 * Groups the Guids of the plants on one roof under that roof's Guid. The parameterless constructor
 * leaves RoofGuid as Guid.Empty with an empty list; PlantGuids returns the list itself, so callers
 * add plants to it directly.
 */
using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.SolarPlants.PartsList
{

    public class PlantsList
    {
        private readonly Guid _roofGuid;
        private readonly List<Guid> _plantGuids;

        public PlantsList(Guid roofGuid, Guid plantGuid)
        {
            _roofGuid = roofGuid;
            _plantGuids = new List<Guid>{plantGuid};
        }

        public PlantsList()
        {
            _plantGuids = new List <Guid>();
        }

        public List<Guid> PlantGuids
        {
            get { return _plantGuids; }
        }

        public Guid RoofGuid
        {
            get { return _roofGuid; }
        }
    }

}
