/*
 * Holds one excavation entry: its intersection solid, main solid, type, name, area and a volume
 * computed when it is built. The scene nodes are not set by the constructor and must be assigned
 * afterwards.
 */
using System;

namespace Brivelin.PlugIns.Terrain.Excavation
{
	internal class ExcavationInfo
	{
		public Guid ParentGuid { get; private set; }

		internal System.Type ExcavationType { get; private set; }

		internal CySolid.Solid MainSolid { get; private set; }

		internal string NameAndVolume { get; private set; }
		internal string Name { get; private set; }

		internal CySolid.Solid IntersectionSolid { get; private set; }

		internal double Volume { get; private set; }

		internal double Area { get; private set; }

		internal bool IsBasePlate { get; set; }
		
		internal ExcavationInfo( Guid guid, CySolid.Solid solid, Type ty, CySolid.Solid mainsolid, string name, double area )
		{
			ParentGuid = guid;
			NameAndVolume = name;
			Name = name;
			IntersectionSolid = solid;
			ExcavationType = ty;
			MainSolid = mainsolid;
			// The volume is taken once, here, from the intersection solid; a null solid gives 0.
			Volume = solid != null ? solid.Volume() : 0;
			Area = area;
		}

		internal CyVisu.Public.ISceneNode Node { get; set;}

		/// <summary>
		/// Main Node in current editing visu
		/// </summary>
		internal CyVisu.Public.ISceneNode MainNode { get; set; }

		public override string ToString()
		{
			// This returns the default type name, not Name.
			return base.ToString();
		}

	}
}
