// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The cladding of a roof: its thickness above the rafters.</summary>
	public class RoofCladdingProperties
	{
		public virtual double CladdingThickness { get; set; }
	}
}
