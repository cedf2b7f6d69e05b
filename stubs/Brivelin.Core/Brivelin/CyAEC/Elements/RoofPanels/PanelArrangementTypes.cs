// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The sub types of the roof panel elements by how their panels are arranged.</summary>
	public static class PanelArrangementTypes
	{
		/// <summary>Panels in a grid (the plant's registered sub type).</summary>
		public const int Default = 0;
	}
}
