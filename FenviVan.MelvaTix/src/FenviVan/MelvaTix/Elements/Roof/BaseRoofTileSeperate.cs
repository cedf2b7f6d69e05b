/*
 * A serializable roof element carrying one RoofTileSeperateProperties object.
 */
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class BaseRoofTileSeperate : AECRoofElement
	{
		public BaseRoofTileSeperate()
		{
		}

		protected BaseRoofTileSeperate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The initializer runs in both constructors, the deserializing one too, so each instance
		/// starts with its own non-null properties object.
		/// </summary>
		public virtual RoofTileSeperateProperties TileProperties { get; set; } = new RoofTileSeperateProperties();
	}
}
