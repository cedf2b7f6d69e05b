using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>The properties of a separately laid tile area of a roof.</summary>
	[System.Serializable]
	public class RoofTileSeperateProperties : AECProperties
	{
		/// <summary>
		/// Takes the distances of the tile layers from the roof surface they lie on. They are the roof
		/// engine's cladding layers, which its stand-in does not compute: there are none to take.
		/// </summary>
		public virtual void InitLayerDistances(BaseRoofSurface surface)
		{
		}
	}
}
