using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class BaseRoofTileSeperate : AECRoofElement
	{
		public virtual RoofTileSeperateProperties TileProperties { get; set; } = new RoofTileSeperateProperties();
	}
}
