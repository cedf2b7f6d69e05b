// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The verges of a roof: the width of the verge board that shows.</summary>
	[System.Serializable]
	public class RoofVergeProperties
	{
		public virtual double VisibleLength { get; set; }
	}
}
