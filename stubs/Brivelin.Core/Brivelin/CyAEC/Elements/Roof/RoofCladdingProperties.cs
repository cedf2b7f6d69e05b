// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The cladding of a roof: its thickness above the rafters.</summary>
	[System.Serializable]
	public class RoofCladdingProperties
	{
		public virtual double CladdingThickness { get; set; }

		/// <summary>Which parts of the cladding are built: gutters, ridge tiles, valley flashing, inner lining, verge tiles.</summary>
		public virtual bool WithGuttering { get; set; } = true;

		public virtual bool WithRidgeTiles { get; set; } = true;

		public virtual bool WithValleyFlashing { get; set; } = true;

		public virtual bool WithInternal { get; set; } = true;

		public virtual bool WithVergeTiles { get; set; } = true;
	}
}
